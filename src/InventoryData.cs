using ExitGames.Client.Photon;

// The player's inventory as the server sends it: item id to count.
internal sealed class InventoryData
{
	/// <summary>
	/// Item ids to counts; the table passed in is kept itself, not copied.
	/// </summary>
	public readonly Hashtable Items;

	public InventoryData(Hashtable items)
	{
		Items = items;
	}
}
