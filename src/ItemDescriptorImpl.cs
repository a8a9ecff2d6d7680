internal class ItemDescriptorImpl : ItemDescriptor
{
	public ItemCategory itemCategory { get; set; }
	public ItemSize itemSize { get; set; }
	// A weapon or module the player fires or uses.
	public bool isActivable { get { return itemCategory != ItemCategory.NotAWeapon; } }

	public ItemDescriptorImpl(ItemCategory itemCategory, ItemSize itemSize)
	{
		this.itemCategory = itemCategory;
		this.itemSize = itemSize;
	}

	// Two descriptors of the same category and size are the same item kind.
	public override bool Equals(object obj)
	{
		ItemDescriptor other = obj as ItemDescriptor;
		return other != null && other.itemCategory == itemCategory && other.itemSize == itemSize;
	}

	/// <summary>
	/// The hash is the item id from category and size, so equal descriptors hash alike and work as
	/// dictionary keys.
	/// </summary>
	public override int GetHashCode()
	{
		return EntityDescriptorFactory.GetItemId(itemCategory, itemSize);
	}
}
