using LobbyServiceLayer.Photon;

// Base of the lobby event handlers whose observers take one value.
internal abstract class LobbyEventHandlerBase<T> : WeakActionPublisher<T>
{
	public abstract LobbyEventCode GetEventCode();

	public override int GetHandledEventCode()
	{
		// The enum value is cast through byte to match the dispatcher's byte keys.
		return (byte)GetEventCode();
	}
}
