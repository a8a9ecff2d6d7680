using System;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;

// Hands fired shots (the blocks hit, the target's node and its kind) to the listeners that apply them.
internal sealed class ShotDispatcher
{
	public event Action<List<BlockData>, int, TargetType> fired;

	public void Fire(List<BlockData> blocks, int targetId, TargetType type)
	{
		// With no listeners the event is null, so a shot fired then does nothing.
		if (fired != null)
			fired(blocks, targetId, type);
	}
}
