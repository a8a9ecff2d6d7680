// Item ids: one int per item category and size, used to key weapon stats, cooldowns and item groups.
internal static class EntityDescriptorFactory
{
	public static int GetItemId(ItemDescriptor item)
	{
		return GetItemId(item.itemCategory, item.itemSize);
	}

	public static int GetItemId(ItemCategory category, ItemSize size)
	{
		// Size must fit in 8 bits. Example: category 3, size 2 gives 3 << 8 | 2 = 770, and
		// SplitItemId(770) returns 3 and 2.
		return (int)category << 8 | (int)size;
	}

	public static void SplitItemId(int itemId, out int category, out int size)
	{
		category = itemId >> 8;
		size = itemId & 0xFF;
	}
}
