using System;

// The battle's events as they come from the game server, told to the parts of the game listening for them.
internal sealed class EventDispatcher
{
	private Action<int> _onPlayerRemoved = delegate { };

	public void alsb(Action<int> listener)
	{
		_onPlayerRemoved += listener;
	}

	public void alsc(Action<int> listener)
	{
		_onPlayerRemoved -= listener;
	}

	// A player left the battle.
	public void DispatchPlayerRemoved(int playerId)
	{
		_onPlayerRemoved(playerId);
	}
}
