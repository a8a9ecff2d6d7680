using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using UnityEngine;

// The root GameObject of each target (machine, team base...) of the battle, by target type and id; a machine's as it spawns.
internal sealed class HardpointService
{
	internal readonly Dictionary<(TargetType, int), GameObject> roots = new Dictionary<(TargetType, int), GameObject>();

	internal void OnMachineSpawned(EntityDiedEvent spawned)
	{
		// A respawn replaces the earlier root under the same key.
		roots[(TargetType.Player, spawned.Context.EntityId)] = spawned.Context.Root;
	}

	public GameObject GetRoot(TargetType type, int id)
	{
		// Throws KeyNotFoundException for a target never recorded.
		return roots[(type, id)];
	}

	public int FindTargetId(TargetType type, GameObject root)
	{
		// Linear scan; -1 when no target of that type has this root.
		foreach (KeyValuePair<(TargetType, int), GameObject> pair in roots)
			if (pair.Key.Item1 == type && pair.Value == root) return pair.Key.Item2;
		return -1;
	}
}
