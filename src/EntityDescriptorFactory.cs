// Item ids: one int per item category and size, used to key weapon stats, cooldowns and item groups.
internal static class EntityDescriptorFactory
{
	public static int ajeu(ItemDescriptor item)
	{
		return ajeu(item.itemCategory, item.itemSize);
	}

	public static int ajeu(ItemCategory category, ItemSize size)
	{
		return (int)category << 8 | (int)size;
	}

	public static void ajev(int itemId, out int category, out int size)
	{
		category = itemId >> 8;
		size = itemId & 0xFF;
	}
}
