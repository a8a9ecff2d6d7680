using Svelto.IoC;

// How many cubes of an item the robot on the build grid has.
internal sealed class ItemCubeCounter
{
	[Inject]
	internal GridService Grid { private get; set; }

	public uint CountCubes(ItemDescriptor item)
	{
		uint count = 0;
		// GetEntries holds each entry once, so cells sharing an entry count once.
		foreach (ChunkDamageEntry entry in Grid.GetEntries())
			if (item.Equals(entry.GetCubeInfo().itemData))
				count++;
		return count;
	}
}
