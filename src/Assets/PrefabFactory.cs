using System.Collections.Generic;
using UnityEngine;

// The objects built into the world, by id and grid position: a machine's cubes as it spawns, by its player's id.
internal sealed class PrefabFactory
{
	internal readonly Dictionary<(int, Byte3), GameObject> built = new Dictionary<(int, Byte3), GameObject>();

	/// <summary>
	/// Entries are keyed by the player's id and the cube's grid position. A respawn under the same
	/// id replaces the entries at the same positions.
	/// </summary>
	internal void OnMachineSpawned(EntityDiedEvent spawned)
	{
		foreach (ChunkDamageEntry part in spawned.Context.Parts)
			built[(spawned.targetId, part.gridPosition)] = spawned.Context.CubeGrid.GetCubeObject(part.gridPosition);
	}

	/// <summary>
	/// Null when no cube was built at that position for that player.
	/// </summary>
	public GameObject FindCube(Byte3 position, int playerId)
	{
		GameObject gameObject;
		return built.TryGetValue((playerId, position), out gameObject) ? gameObject : null;
	}
}
