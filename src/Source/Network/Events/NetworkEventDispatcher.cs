using System.Collections.Generic;
using Svelto.Command;

// The client's own network events (the game server connection's state): each runs the commands added for it, handed
// the event's arguments if it has any.
internal sealed class NetworkEventDispatcher : IMessageBus
{
	/// <summary>
	/// Keyed by the event value itself. Each key keeps its commands in the order they were added,
	/// and adding one twice runs it twice.
	/// </summary>
	readonly Dictionary<object, List<ICommand>> commands = new Dictionary<object, List<ICommand>>();

	public void AddCommand<T>(T message, ICommand command)
	{
		List<ICommand> added;
		if (!commands.TryGetValue(message, out added))
			commands[message] = added = new List<ICommand>();
		added.Add(command);
	}

	/// <summary>
	/// Publishing only adds the command. Nothing runs until the event is dispatched.
	/// </summary>
	public void PublishWithCommand<T>(T message, ICommand command)
	{
		AddCommand(message, command);
	}

	public void Dispatch<T>(T message)
	{
		DispatchWithArguments(message, null);
	}

	public void DispatchWithArguments<T>(T message, object[] arguments)
	{
		List<ICommand> added;
		// An event with no commands is ignored.
		if (!commands.TryGetValue(message, out added))
			return;
		foreach (ICommand command in added)
		{
			IInjectableCommand<object> injectable = command as IInjectableCommand<object>;
			// Arguments go in before Execute, and only into commands that are
			// IInjectableCommand<object>. A null array leaves every command as it was.
			if (arguments != null && injectable != null)
				injectable.Inject(arguments);
			command.Execute();
		}
	}
}
