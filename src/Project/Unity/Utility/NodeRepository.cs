using System;
using Svelto.IoC;
using UnityEngine;

// The machine's cubes: adding one puts it on the build grid; removing one takes it off and destroys its GameObject;
// both are told to the listeners. It keeps the item the player selected.
internal sealed class NodeRepository
{
	public int selectedItem;

	private Action<ChunkDamageEntry> _onAdded = delegate { };

	private Action<ChunkDamageEntry> _onRemoved = delegate { };

	[Inject]
	public GridService Grid { private get; set; }

	public void AddEntryAddedListener(Action<ChunkDamageEntry> listener) { _onAdded += listener; }

	public void RemoveEntryAddedListener(Action<ChunkDamageEntry> listener) { _onAdded -= listener; }

	public void AddEntryRemovedListener(Action<ChunkDamageEntry> listener) { _onRemoved += listener; }

	public void RemoveEntryRemovedListener(Action<ChunkDamageEntry> listener) { _onRemoved -= listener; }

	/// <summary>
	/// The cube goes on the grid before listeners run, so they can find it there.
	/// </summary>
	public void AddEntry(ChunkDamageEntry entry, GameObject cube)
	{
		Grid.SetCube(entry.gridPosition, entry, cube);
		_onAdded(entry);
	}

	public void RemoveEntry(ChunkDamageEntry entry)
	{
		// Read before RemoveCube takes the cell off the grid. Listeners hear of the removal after
		// the object's destruction is requested.
		GameObject cube = Grid.GetCubeObject(entry.gridPosition);
		Grid.RemoveCube(entry.gridPosition);
		if (cube != null)
			UnityEngine.Object.Destroy(cube);
		_onRemoved(entry);
	}

	public void SelectItem(int itemKey)
	{
		selectedItem = itemKey;
	}
}
