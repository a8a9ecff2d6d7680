using System;
using Simulation;

// Hands each player-blink to the listeners that show it.
internal sealed class PlayerBlinkDispatcher
{
	public event Action<NetworkPlayerBlinkedData> subscribers;

	public void Dispatch(ref NetworkPlayerBlinkedData data)
	{
		// With no subscribers the blink is dropped.
		if (subscribers != null)
			subscribers(data);
	}
}
