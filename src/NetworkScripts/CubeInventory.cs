// The player's cubes, read from the loaded inventory, whose keys are the cube ids in hexadecimal.
internal class CubeInventory
{
	[Svelto.IoC.Inject]
	internal InventoryService Inventory { private get; set; }

	public uint GetCubeCount(CubeTypeID cube)
	{
		InventoryData inventory = FriendListState.CachedInventory;
		// Keys are the id as 8 lower-case hex digits, e.g. 255 gives "000000ff". With no cached
		// inventory every cube counts 0.
		object count = inventory == null ? null : inventory.Items[cube.ID.ToString("x8")];
		return count == null ? 0u : System.Convert.ToUInt32(count);
	}

	// Loads the inventory again from the server, then calls back.
	public void RefreshInventory(System.Action onRefreshed)
	{
		Inventory.Refresh(onRefreshed);
	}

	// A purchase set the player's count of the cube.
	public void SetCubeCountFromPurchase(CubeTypeID cube, uint count)
	{
		// Needs a cached inventory; with none, this throws NullReferenceException.
		FriendListState.CachedInventory.Items[cube.ID.ToString("x8")] = count;
	}
}
