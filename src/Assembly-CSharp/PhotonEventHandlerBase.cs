using SocialServiceLayer.Photon;

internal abstract class PhotonEventHandlerBase<TKey, TValue> : PhotonEventHandlerBaseGeneric<TKey, TValue>
{
	public abstract SocialEventCode GetEventCode();

	public override int __n3b0e03de3cdce1d11ff001b8()
	{
		return (byte)this.GetEventCode();
	}
}
