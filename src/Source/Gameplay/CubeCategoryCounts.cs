using System.Collections.Generic;
using Svelto.IoC;

// The build board: how many cubes of each category the machine has, kept as cubes come and go and counted again from
// the build grid when its cubes move or another machine is loaded.
internal sealed class CubeCategoryCounts
{
	public readonly Dictionary<CubeCategory, int> counts = new Dictionary<CubeCategory, int>();

	[Inject]
	public GridService Grid { private get; set; }

	public void AddCube(ChunkDamageEntry entry)
	{
		int count;
		// TryGetValue leaves count at 0 for a new category, so the first cube stores 1.
		counts.TryGetValue(entry.GetCubeInfo().category, out count);
		counts[entry.GetCubeInfo().category] = count + 1;
	}

	public void RemoveCube(ChunkDamageEntry entry)
	{
		// There is no presence check. A category never added throws KeyNotFoundException, and a
		// count can go below zero.
		counts[entry.GetCubeInfo().category]--;
	}

	public void Recount()
	{
		counts.Clear();
		foreach (ChunkDamageEntry entry in Grid.GetEntries())
			AddCube(entry);
	}
}
