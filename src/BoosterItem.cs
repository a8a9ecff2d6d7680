// A booster item.
internal sealed class BoosterItem : ItemDescriptorImpl
{
	/// <summary>
	/// Passes the category and size straight to ItemDescriptorImpl and adds nothing of its own.
	/// </summary>
	public BoosterItem(ItemCategory itemCategory, ItemSize itemSize) : base(itemCategory, itemSize)
	{
	}
}
