using Network.Events;
using Svelto.IoC;

internal sealed class RequestRespawnCommand : Svelto.Command.ICommand
{
	private CommandBus router;

	public RequestRespawnCommand()
	{
	}

	[Inject] internal CommandBus Router { private get { return router; } set { router = value; } }

	public void Execute()
	{
		Router.__naa3ee21e7d6e9e9173ac0a7f(NetworkEvent.RequestRespawnPoint, new SerializableData());
	}
}
