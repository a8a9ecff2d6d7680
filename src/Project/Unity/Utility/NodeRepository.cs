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

	public void __n7f30ad813dc4c3637aa62721(Action<ChunkDamageEntry> listener) { _onAdded += listener; }

	public void __n9417ca1e3694ceb3ac4d76bd(Action<ChunkDamageEntry> listener) { _onAdded -= listener; }

	public void __nfa7c18b47365c69af6818b7d(Action<ChunkDamageEntry> listener) { _onRemoved += listener; }

	public void __n0b401c4b4ff15f02a21093db(Action<ChunkDamageEntry> listener) { _onRemoved -= listener; }

	public void AddEntry(ChunkDamageEntry entry, GameObject cube)
	{
		Grid.__nb3b69369d0d768527bdfad43(entry.wsl, entry, cube);
		_onAdded(entry);
	}

	public void __n2c488addbfc67c7f781656af(ChunkDamageEntry entry)
	{
		GameObject cube = Grid.__n04e3c68055b4368913ad3b5c(entry.wsl);
		Grid.__nf8948dad86448e2b8f152fae(entry.wsl);
		if (cube != null)
			UnityEngine.Object.Destroy(cube);
		_onRemoved(entry);
	}

	public void __nf16a16910dd5dca91235b320(int itemKey)
	{
		selectedItem = itemKey;
	}
}
