using System.Collections.Generic;

// The machine's extent on the build grid: its cubes, and the lowest and highest cells they fill as last worked out.
internal sealed class MachineExtent
{
	private readonly HashSet<ChunkDamageEntry> _entries = new HashSet<ChunkDamageEntry>();

	public Int3 min;

	public Int3 max;

	public void AddCube(ChunkDamageEntry entry)
	{
		_entries.Add(entry);
	}

	public void RemoveCube(ChunkDamageEntry entry)
	{
		_entries.Remove(entry);
	}

	public void UpdateExtent()
	{
		// Min starts at 255 and max at 0, so the first cube sets both. Cubes (3,1,4) and (5,0,2)
		// give min (3,0,2) and max (5,1,4). With no cubes, min stays above max.
		min = new Int3(byte.MaxValue, byte.MaxValue, byte.MaxValue);
		max = new Int3(0, 0, 0);
		foreach (ChunkDamageEntry entry in _entries)
		{
			min = new Int3(System.Math.Min(min.x, entry.gridPosition.x), System.Math.Min(min.y, entry.gridPosition.y), System.Math.Min(min.z, entry.gridPosition.z));
			max = new Int3(System.Math.Max(max.x, entry.gridPosition.x), System.Math.Max(max.y, entry.gridPosition.y), System.Math.Max(max.z, entry.gridPosition.z));
		}
	}
}
