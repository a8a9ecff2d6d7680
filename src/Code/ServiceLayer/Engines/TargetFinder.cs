using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.IoC;
using UnityEngine;

// The destroyed cubes of each machine, which healing brings back: none as it spawns, then those its hits destroy.
internal sealed class TargetFinder
{
	internal readonly Dictionary<int, List<BlockData>> destroyedBlocks = new Dictionary<int, List<BlockData>>();

	[Inject]
	internal ICubeTypeRepository CubeTypes { private get; set; }

	[Inject]
	internal AudioService Machines { private get; set; }

	internal void OnMachineSpawned(EntityDiedEvent spawned)
	{
		// A spawn starts the list afresh, so cubes destroyed in an earlier life are never healed
		// back.
		destroyedBlocks[spawned.Context.EntityId] = new List<BlockData>();
	}

	internal void OnChunkDamage(ChunkDamageEvent damage)
	{
		// Throws if the hit machine never spawned here; the node id must match the key
		// OnMachineSpawned used.
		List<BlockData> destroyed = destroyedBlocks[Machines.GetNodeId(TargetType.Player, damage.playerHit)];
		foreach (ChunkDamageEntry cube in damage.destroyedPixelInfo)
			destroyed.Add(new BlockData { CubeTypeId = (int)cube.GetCubeInfo().cubeType.ID, Cell = cube.gridPosition });
	}

	// Takes destroyed cubes of the machine at random, as many as the health they bring back fits in the amount.
	public void PopSpawnedSegmentsAmongRandom(int machineId, int healthAmount, ref List<BlockData> segments)
	{
		List<BlockData> destroyed;
		// A machine with no record yields nothing; segments is appended to, never cleared.
		if (!destroyedBlocks.TryGetValue(machineId, out destroyed))
			return;
		// At most one random pick per cube destroyed at the start, so the loop ends even when
		// nothing fits; a pick that doesn't fit still uses a try.
		for (int tries = destroyed.Count; tries > 0 && destroyed.Count > 0; tries--)
		{
			int index = Random.Range(0, destroyed.Count);
			int blockHealth = CubeTypes.GetCubeHealthById((uint)destroyed[index].CubeTypeId);
			// Example: 100 health, cubes worth 40, 40 and 30: both 40s fit, leaving 20, and the 30
			// never does.
			if (blockHealth > healthAmount)
				continue;
			healthAmount -= blockHealth;
			segments.Add(destroyed[index]);
			// Removed so the same cube cannot be healed back twice.
			destroyed.RemoveAt(index);
		}
	}
}
