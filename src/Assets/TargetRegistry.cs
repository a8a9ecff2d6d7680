using System.Collections.Generic;
using UnityEngine;

// The damage a shot deals to the cubes of a target: protonium cubes take the weapon's protonium damage scale.
internal sealed class TargetRegistry
{
	public void AddCubeDamage(ChunkDamageEntry cube, int damage, IStatsModifiers weapon, ref Dictionary<ChunkDamageEntry, int> damageByCube)
	{
		// Protonium damage is rounded up: 10 × 0.25 = 2.5 becomes 3.
		if (cube.GetCubeInfo().protoniumCube)
			damage = Mathf.CeilToInt(damage * weapon.GetProtoniumDamageScale());
		int dealt;
		// A missing key leaves dealt at 0, so the first hit starts the sum.
		damageByCube.TryGetValue(cube, out dealt);
		damageByCube[cube] = dealt + damage;
	}

	// The damaged cubes as blocks: cube type, cell and damage.
	public void AddDamagedBlocks(int targetId, Dictionary<ChunkDamageEntry, int> damageByCube, ref List<BlockData> blocks)
	{
		// Dictionary order decides the block order, and so which block comes first.
		foreach (KeyValuePair<ChunkDamageEntry, int> cube in damageByCube)
			blocks.Add(new BlockData { CubeTypeId = (int)cube.Key.GetCubeInfo().cubeType.ID, Cell = cube.Key.gridPosition, Damage = cube.Value, BlockActive = true });
	}
}
