using LobbyServiceLayer.Photon;

// Base of the lobby event handlers whose observers take one value.
internal abstract class LobbyEventHandlerBase<T> : WeakActionPublisher<T>
{
	public abstract LobbyEventCode GetEventCode();

	public override int __n3b0e03de3cdce1d11ff001b8()
	{
		return (byte)GetEventCode();
	}
}
