/*
 * Maps byte grid positions to the cube object and damage entry placed there. SetCube overwrites
 * any cube already at a position without signalling. RemoveCube tells listeners only when a cube
 * was actually present.
 */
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
	public bool IsInBuildZone(Int3 position)
	{
		// Example: (255, 0, 0) is inside, while (256, 0, 0) and (-1, 0, 0) are outside, matching
		// what a Byte3 can hold.
		return position.x >= 0 && position.x <= byte.MaxValue && position.y >= 0 && position.y <= byte.MaxValue && position.z >= 0 && position.z <= byte.MaxValue;
	}

	public GridCell GetCell(Byte3 position)
	{
		GridCell cell;
		// For an empty position this yields a default GridCell, whose gameObject is null.
		_cells.TryGetValue(position, out cell);
		return cell;
	}

	public GameObject GetCubeObject(Byte3 position)
	{
		// Returns null for an empty position instead of throwing.
		return GetCell(position).gameObject;
	}

	public void SetCube(Byte3 position, ChunkDamageEntry entry, GameObject cube)
	{
		_cells[position] = new GridCell(entry, cube);
	}

	public void RemoveCube(Byte3 position)
	{
		GridCell cell;
		if (_cells.TryGetValue(position, out cell))
		{
			_cells.Remove(position);
			_onCubeRemoved(position, cell);
		}
	}

	public HashSet<ChunkDamageEntry> GetEntries()
	{
		// Entries go into a set, so an entry stored at several positions appears only once.
		HashSet<ChunkDamageEntry> entries = new HashSet<ChunkDamageEntry>();
		foreach (GridCell cell in _cells.Values)
			entries.Add(cell.GetEntry());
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

	public ChunkDamageEntry GetEntry()
	{
		return _entry;
	}
}
