using Svelto.Command;

// Starts the player's session over: the main context is torn down and built again.
internal sealed class RestartSessionCommand : ContextBehaviour, ICommand
{
	public void Execute()
	{
		// Restart comes from ContextBehaviour; this command only forwards to it.
		Restart();
	}
}
