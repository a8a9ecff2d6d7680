using System;

// The battle's machine events: DispatchEntityDied reports that a target was killed to the entity-died listeners added
// with AddEntityDiedListener; a machine spawning is told, with its spawn context, to the listeners added with AddListener.
internal sealed class WeaponService
{
	/// <summary>
	/// Empty delegates let both events dispatch with no listeners.
	/// </summary>
	Action<EntityDiedEvent> _onEntityDied = delegate { };
	Action<EntityDiedEvent> _onSpawned = delegate { };

	public void AddEntityDiedListener(Action<EntityDiedEvent> listener)
	{
		_onEntityDied += listener;
	}

	public void RemoveEntityDiedListener(Action<EntityDiedEvent> listener)
	{
		_onEntityDied -= listener;
	}

	public void DispatchEntityDied(int targetId)
	{
		// Only targetId is set; Context and the other fields stay at their defaults.
		_onEntityDied(new EntityDiedEvent { targetId = targetId });
	}

	public void AddListener(Action<EntityDiedEvent> listener)
	{
		_onSpawned += listener;
	}

	public void RemoveListener(Action<EntityDiedEvent> listener)
	{
		_onSpawned -= listener;
	}

	public void DispatchSpawned(EntityDiedEvent spawned)
	{
		// Every spawn listener gets the same event object.
		_onSpawned(spawned);
	}
}

// A machine's event: its player (targetId) and, when it spawns, its spawn context, whether it is the main player's, and
// whether it is an AI bot and the bot's name.
internal sealed class EntityDiedEvent
{
	public int targetId;
	public MachineSpawnContext Context;
	public bool IsMainPlayer;
	public bool IsAIBot;
	public string BotName;
}
