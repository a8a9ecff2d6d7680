using System;

// Base of the social event handlers whose observers take two values.
internal abstract class PhotonEventHandlerBaseGeneric<TKey, TValue> : PhotonEventPublisher<Action<TKey, TValue>>
{
	protected void NotifyObservers(TKey key, TValue value)
	{
		// Every observer gets the same pair, in the order GetObservers gives them.
		foreach (Action<TKey, TValue> observer in GetObservers())
			observer(key, value);
	}
}
