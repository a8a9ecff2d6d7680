/*
 * Asks for a respawn point by sending a reliable RequestRespawnPoint event with an empty payload
 * through the injected CommandBus.
 */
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
		Router.SendReliable(NetworkEvent.RequestRespawnPoint, new SerializableData());
	}
}
