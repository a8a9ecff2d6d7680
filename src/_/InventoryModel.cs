using System.Collections.Generic;

// The player's items and how many of each are left; and the loading screen shown while they are loaded.
internal sealed class InventoryModel
{
	internal readonly Dictionary<uint, int> counts = new Dictionary<uint, int>();
	internal bool loadingShown;

	public void Show()
	{
		loadingShown = true;
	}

	public void Hide()
	{
		loadingShown = false;
	}

	// Uses one of the item.
	public void koq(uint itemId)
	{
		counts[itemId]--;
	}

	// Drops the items that are used up.
	public void koo()
	{
		foreach (uint itemId in new List<uint>(counts.Keys))
			if (counts[itemId] <= 0)
				counts.Remove(itemId);
	}
}
