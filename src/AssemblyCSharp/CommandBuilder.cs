using Svelto.Command;

// The game's command builder: commands come from Svelto's command factory, injected from the main container.
internal sealed class CommandBuilder : ICommandBuilder, IPayloadFactory
{
	private readonly CommandFactory _factory;

	public CommandBuilder(CommandFactory factory)
	{
		_factory = factory;
	}

	public TCommand Build<TCommand>() where TCommand : ICommand, new()
	{
		return _factory.Build<TCommand>();
	}

	public T Create<T>() where T : ICommand, new()
	{
		return _factory.Build<T>();
	}
}
