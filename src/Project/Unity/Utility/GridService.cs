using System;
using System.Collections.Generic;
using UnityEngine;

// The cubes of the machine on the build grid, by grid position.
internal sealed class GridService
{
	private readonly Dictionary<Byte3, GridCell> _cells = new Dictionary<Byte3, GridCell>();

	private Action<Byte3, GridCell> _onCubeRemoved = delegate { };

	public void AddCubeRemovedListener(Action<Byte3, GridCell> listener)
	{
		_onCubeRemoved += listener;
	}

	// Whether a cell lies inside the build zone (grid positions are bytes).
	public bool __n30bd20aa0d1b995892dc3e7d(Int3 position)
	{
		return position.x >= 0 && position.x <= byte.MaxValue && position.y >= 0 && position.y <= byte.MaxValue && position.z >= 0 && position.z <= byte.MaxValue;
	}

	public GridCell __n12455fe277279c9f9f894f91(Byte3 position)
	{
		GridCell cell;
		_cells.TryGetValue(position, out cell);
		return cell;
	}

	public GameObject __n04e3c68055b4368913ad3b5c(Byte3 position)
	{
		return __n12455fe277279c9f9f894f91(position).gameObject;
	}

	public void __nb3b69369d0d768527bdfad43(Byte3 position, ChunkDamageEntry entry, GameObject cube)
	{
		_cells[position] = new GridCell(entry, cube);
	}

	public void __nf8948dad86448e2b8f152fae(Byte3 position)
	{
		GridCell cell;
		if (_cells.TryGetValue(position, out cell))
		{
			_cells.Remove(position);
			_onCubeRemoved(position, cell);
		}
	}

	public HashSet<ChunkDamageEntry> __nd30da813646284c837a1da4a()
	{
		HashSet<ChunkDamageEntry> entries = new HashSet<ChunkDamageEntry>();
		foreach (GridCell cell in _cells.Values)
			entries.Add(cell.lpf());
		return entries;
	}
}

internal struct GridCell
{
	public readonly GameObject gameObject;

	private readonly ChunkDamageEntry _entry;

	public GridCell(ChunkDamageEntry entry, GameObject gameObject)
	{
		_entry = entry;
		this.gameObject = gameObject;
	}

	public ChunkDamageEntry lpf()
	{
		return _entry;
	}
}
