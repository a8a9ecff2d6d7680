using Svelto.IoC;

// The inventory screen: ready once the player's inventory is loaded, which it asks for as it is made; items awarded
// while the player was away wait in pendingItems until shown.
internal sealed class InventoryPresenter : IDependenciesInjectedListener
{
	[Inject] internal InventoryService Inventory { private get; set; }

	internal int pendingItems;
	bool _ready;
	bool _showing;

	void IDependenciesInjectedListener.OnDependenciesInjected()
	{
		// Ready only after the inventory refresh calls back; until then startup waits.
		Inventory.Refresh(() => _ready = true);
	}

	public bool IsReady()
	{
		return _ready;
	}

	public bool HasPendingItems()
	{
		return pendingItems > 0;
	}

	/// <summary>
	/// Showing clears the count, so the same pending items are shown once.
	/// </summary>
	public void ShowPendingItems()
	{
		_showing = true;
		pendingItems = 0;
	}

	// Shown until the player closes the screen.
	public bool IsInteractive()
	{
		return _showing;
	}
}
