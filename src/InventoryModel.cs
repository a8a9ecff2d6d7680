using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

// The player's items and how many of each are left: the inventory as loaded from the server (by item id in
// hexadecimal); and the loading screen shown while they are loaded.
internal sealed class InventoryModel
{
	internal bool loadingShown;

	internal Hashtable counts
	{
		get { return FriendListState.CachedInventory.Items; }
	}

	public void Show()
	{
		loadingShown = true;
	}

	public void Hide()
	{
		loadingShown = false;
	}

	// Uses one of the item.
	public void UseItem(uint itemId)
	{
		// Keys are eight lowercase hexadecimal digits, so item 255 is "000000ff".
		string key = itemId.ToString("x8");
		counts[key] = Convert.ToInt32(counts[key]) - 1;
	}

	// Drops the items that are used up.
	public void RemoveUsedUpItems()
	{
		// Keys are copied first because removing from the table while enumerating it would throw.
		foreach (object itemId in new List<object>(counts.Keys))
			if (Convert.ToInt32(counts[itemId]) <= 0)
				counts.Remove(itemId);
	}
}
