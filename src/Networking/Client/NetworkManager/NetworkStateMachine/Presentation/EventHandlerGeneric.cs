using System;
using LobbyServiceLayer.Photon;

// Base of the lobby event handlers whose observers take two values.
internal abstract class EventHandlerGeneric<T1, T2> : PhotonEventPublisher<Action<T1, T2>>
{
	public abstract LobbyEventCode GetEventCode();

	public override int GetHandledEventCode()
	{
		// The enum value is cut to a byte, as Photon event codes are bytes.
		return (byte)GetEventCode();
	}

	protected void NotifyObservers(T1 first, T2 second)
	{
		// GetObservers gives a copy, so an observer may be added or removed during this loop.
		foreach (Action<T1, T2> observer in GetObservers())
			observer(first, second);
	}
}
