using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

// Hands each Photon event to the handlers added for its code.
internal sealed class PhotonEventDispatcher
{
	readonly Dictionary<byte, Action<EventData>> handlers = new Dictionary<byte, Action<EventData>>();

	public void Add(byte eventCode, Action<EventData> handler)
	{
		Action<EventData> existing;
		handlers.TryGetValue(eventCode, out existing);
		// Delegates combine, so every handler added for a code runs, in the order added. The first
		// add starts from null.
		handlers[eventCode] = existing + handler;
	}

	public void Dispatch(EventData eventData)
	{
		Action<EventData> handler;
		// Events with no handler for their code are dropped.
		if (handlers.TryGetValue(eventData.Code, out handler))
			handler(eventData);
	}
}

// Listens to the events a Photon client receives (their codes are of type TEventCode) and hands them to a dispatcher.
internal abstract class PhotonEventListener<TEventCode>
{
	protected PhotonEventListener(PhotonEventDispatcher dispatcher, PhotonPeer2 peer)
	{
		// Each listener built adds another subscription, so two listeners on one peer dispatch
		// each event twice.
		peer.EventReceived += dispatcher.Dispatch;
	}
}
