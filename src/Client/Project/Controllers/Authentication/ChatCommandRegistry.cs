using System;
using System.Collections.Generic;
using Svelto.IoC;

// The chat's slash commands: each registered under a name with who may use it, its help, its handler and how many
// arguments it takes. A chat line "/name arguments" runs the command when the player may use it; a handler answering
// false, or arguments out of count, shows the command's help in the chat.
internal sealed class ChatCommandRegistry
{
	readonly Dictionary<string, Command> commands = new Dictionary<string, Command>(StringComparer.OrdinalIgnoreCase);

	[Inject] internal ChatLog Log { private get; set; }

	public void RegisterCommand(string name, Command.Access access, string help, Func<string, bool> handler, int minArguments, int maxArguments)
	{
		commands[name] = new Command(access, help, handler, minArguments, maxArguments);
	}

	public void UnregisterCommand(string name)
	{
		commands.Remove(name);
	}

	public void PrintError(string error)
	{
		Log.AddMessage(error);
	}

	// Runs a chat line that is a command; answers whether it was one.
	public bool Execute(string line)
	{
		if (!line.StartsWith("/"))
			return false;
		string[] parts = line.Substring(1).Split(new[] { ' ' }, 2);
		string arguments = parts.Length > 1 ? parts[1] : string.Empty;
		Command command;
		if (!commands.TryGetValue(parts[0], out command) || command.access == Command.Access.Developer && !Authentication.User.Instance().Developer)
		{
			PrintError(StringTableBase<StringTable>.Instance.GetString("strUnknownChatCommand"));
			return true;
		}
		int count = arguments.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length;
		if (count < command.minArguments || count > command.maxArguments || !command.handler(arguments))
			Log.AddMessage(command.help);
		return true;
	}

	internal sealed class Command
	{
		public readonly Access access;
		public readonly string help;
		public readonly Func<string, bool> handler;
		public readonly int minArguments;
		public readonly int maxArguments;

		public Command(Access access, string help, Func<string, bool> handler, int minArguments, int maxArguments)
		{
			this.access = access;
			this.help = help;
			this.handler = handler;
			this.minArguments = minArguments;
			this.maxArguments = maxArguments;
		}

		internal enum Access
		{
			Developer
		}
	}
}
