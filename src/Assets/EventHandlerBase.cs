using SocialServiceLayer.Photon;

// Base of the social event handlers whose observers take one value.
internal abstract class EventHandlerBase<T> : WeakActionPublisher<T>
{
	public abstract SocialEventCode GetEventCode();

	public override int GetHandledEventCode()
	{
		// Handlers report their SocialEventCode as its byte value, widened back to int.
		return (byte)GetEventCode();
	}
}
