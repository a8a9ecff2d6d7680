using System.Collections.Generic;
using Simulation.Hardware.Weapons;

// The cube grids of the battle's targets, by target kind and id; a machine's as it spawns.
internal sealed class HitEffects
{
	internal readonly Dictionary<(TargetType, int), GridService> grids = new Dictionary<(TargetType, int), GridService>();

	internal void OnMachineSpawned(EntityDiedEvent spawned)
	{
		// A respawn replaces the earlier grid.
		grids[(TargetType.Player, spawned.Context.EntityId)] = spawned.Context.CubeGrid;
	}

	/// <summary>
	/// Check this before GetGrid, which throws for an unknown target.
	/// </summary>
	public bool HasGrid(TargetType type, int id)
	{
		return grids.ContainsKey((type, id));
	}

	public GridService GetGrid(TargetType type, int id)
	{
		return grids[(type, id)];
	}
}
