internal sealed class ItemDescriptorImpl : ItemDescriptor
{
	public ItemCategory itemCategory { get; set; }
	public ItemSize itemSize { get; set; }

	public ItemDescriptorImpl(ItemCategory itemCategory, ItemSize itemSize)
	{
		this.itemCategory = itemCategory;
		this.itemSize = itemSize;
	}
}
