using System;
using ExitGames.Client.Photon;

// Base of the social event handlers whose observers take two values.
internal abstract class PhotonEventHandlerBaseGeneric<TKey, TValue> : abz<Action<TKey, TValue>>
{
	public abstract int GetSocialEventCode();

	public override int __n3b0e03de3cdce1d11ff001b8()
	{
		return GetSocialEventCode();
	}

	protected abstract void ParseData(EventData eventData);

	protected override void __n5f808cacc6c539c98c00823f(EventData eventData)
	{
		ParseData(eventData);
	}

	protected void NotifyObservers(TKey key, TValue value)
	{
		foreach (Action<TKey, TValue> observer in mli())
			observer(key, value);
	}
}
