using System;

// The battle's events as they come from the game server, told to the parts of the game listening for them.
internal sealed class EventDispatcher
{
	/// <summary>
	/// Each event starts as an empty delegate, so dispatching with no listeners needs no null
	/// check.
	/// </summary>
	private Action<int> _onPlayerRemoved = delegate { };

	private Action<ChunkDamageEvent> _onChunkDamage = delegate { };

	private Action<int> _onSpawn = delegate { };

	public void AddSpawnListener(Action<int> listener)
	{
		_onSpawn += listener;
	}

	public void RemoveSpawnListener(Action<int> listener)
	{
		// Removing a listener that was never added does nothing.
		_onSpawn -= listener;
	}

	// A player's machine spawned.
	public void DispatchSpawn(int playerId)
	{
		// Listeners run synchronously in the order they were added; an exception in one stops the
		// rest.
		_onSpawn(playerId);
	}

	public void AddChunkDamageListener(Action<ChunkDamageEvent> listener)
	{
		_onChunkDamage += listener;
	}

	public void RemoveChunkDamageListener(Action<ChunkDamageEvent> listener)
	{
		_onChunkDamage -= listener;
	}

	// A hit damaged a machine's cubes.
	public void DispatchChunkDamage(ChunkDamageEvent damage)
	{
		_onChunkDamage(damage);
	}

	public void AddPlayerRemovedListener(Action<int> listener)
	{
		_onPlayerRemoved += listener;
	}

	public void RemovePlayerRemovedListener(Action<int> listener)
	{
		_onPlayerRemoved -= listener;
	}

	// A player left the battle.
	public void DispatchPlayerRemoved(int playerId)
	{
		_onPlayerRemoved(playerId);
	}
}
