using SocialServiceLayer.Photon;

// Base of the social event handlers whose observers take one value.
internal abstract class EventHandlerBase<T> : WeakActionPublisher<T>
{
	public abstract SocialEventCode GetEventCode();

	public override int __n3b0e03de3cdce1d11ff001b8()
	{
		return (byte)GetEventCode();
	}
}
