// A module item (shield, power, radar...).
internal sealed class ModuleItem : ItemDescriptorImpl
{
	public ModuleItem(ItemCategory itemCategory, ItemSize itemSize) : base(itemCategory, itemSize)
	{
	}
}
