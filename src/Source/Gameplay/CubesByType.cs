/*
 * AddCube creates a type's set on first use, and the HashSet ignores a repeated entry.
 */
using System.Collections.Generic;

// The machine's cubes by cube type.
internal sealed class CubesByType
{
	public readonly Dictionary<CubeTypeID, HashSet<ChunkDamageEntry>> cubes = new Dictionary<CubeTypeID, HashSet<ChunkDamageEntry>>();

	public void AddCube(ChunkDamageEntry entry)
	{
		HashSet<ChunkDamageEntry> ofType;
		if (!cubes.TryGetValue(entry.GetCubeInfo().cubeType, out ofType))
			cubes[entry.GetCubeInfo().cubeType] = ofType = new HashSet<ChunkDamageEntry>();
		ofType.Add(entry);
	}

	public void RemoveCube(ChunkDamageEntry entry)
	{
		// Throws if this type was never added; sets that become empty stay in the map.
		cubes[entry.GetCubeInfo().cubeType].Remove(entry);
	}
}
