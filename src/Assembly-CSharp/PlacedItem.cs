// A group of placed cubes, keyed by the grid position of the group.
internal sealed class PlacedItem
{
	public Byte3 groupKey;

	// A cube of size n spans n grid cells, so its neighbour along a face is n cells away.
	public static float NeighbourDistance(int size)
	{
		return size;
	}
}
