// The item the player used.
internal sealed class ItemUseRequest
{
	/// <summary>
	/// The same unsigned type InventoryModel.UseItem takes as its item id.
	/// </summary>
	public uint itemId;
}
