// The player's cubes, read from the loaded inventory, whose keys are the cube ids in hexadecimal.
internal class CubeInventory
{
	public uint GetCubeCount(CubeTypeID cube)
	{
		InventoryData inventory = FriendListState.CachedInventory;
		object count = inventory == null ? null : inventory.Items[cube.ID.ToString("x8")];
		return count == null ? 0u : System.Convert.ToUInt32(count);
	}
}
