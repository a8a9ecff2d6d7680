using SocialServiceLayer.Photon;

internal abstract class PhotonEventHandlerBase<TKey, TValue> : PhotonEventHandlerBaseGeneric<TKey, TValue>
{
	public abstract SocialEventCode GetEventCode();

	public override int GetSocialEventCode()
	{
		return (byte)this.GetEventCode();
	}
}
