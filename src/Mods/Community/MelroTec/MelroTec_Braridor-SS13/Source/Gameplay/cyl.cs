using System.Collections.Generic;

// The machine's cubes by cube type.
internal sealed class cyl
{
	public readonly Dictionary<CubeTypeID, HashSet<ChunkDamageEntry>> cubes = new Dictionary<CubeTypeID, HashSet<ChunkDamageEntry>>();

	public void aghi(ChunkDamageEntry entry)
	{
		HashSet<ChunkDamageEntry> ofType;
		if (!cubes.TryGetValue(entry.GetCubeInfo().cubeType, out ofType))
			cubes[entry.GetCubeInfo().cubeType] = ofType = new HashSet<ChunkDamageEntry>();
		ofType.Add(entry);
	}

	public void aghj(ChunkDamageEntry entry)
	{
		cubes[entry.GetCubeInfo().cubeType].Remove(entry);
	}
}
