using System;

// The battle's weapon events: wjs reports that a target was killed to the entity-died listeners added with wiw.
internal sealed class WeaponService
{
	Action<EntityDiedEvent> _onEntityDied = delegate { };

	public void wiw(Action<EntityDiedEvent> listener)
	{
		_onEntityDied += listener;
	}

	public void wjs(int targetId)
	{
		_onEntityDied(new EntityDiedEvent { targetId = targetId });
	}
}

internal sealed class EntityDiedEvent
{
	public int targetId;
}
