using SinglePlayerServiceLayer.Photon;

internal abstract class PlayerEventHandler<T> : WeakActionPublisher<T>
{
	public abstract SinglePlayerEventCode GetEventCode();

	protected PlayerEventHandler()
	{
	}

	public override int __n3b0e03de3cdce1d11ff001b8()
	{
		return (byte)GetEventCode();
	}
}
