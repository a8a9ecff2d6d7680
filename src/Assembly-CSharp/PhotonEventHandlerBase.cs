/*
 * Base for social Photon event handlers; it reports the handled code as the byte value of the
 * subclass's SocialEventCode.
 */
using SocialServiceLayer.Photon;

internal abstract class PhotonEventHandlerBase<TKey, TValue> : PhotonEventHandlerBaseGeneric<TKey, TValue>
{
	public abstract SocialEventCode GetEventCode();

	public override int GetHandledEventCode()
	{
		return (byte)this.GetEventCode();
	}
}
