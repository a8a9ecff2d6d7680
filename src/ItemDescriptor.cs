/// <summary>
/// An item kind by category and size; ItemDescriptorImpl compares by both.
/// </summary>
internal interface ItemDescriptor
{
	ItemCategory itemCategory { get; set; }
	ItemSize itemSize { get; set; }
	bool isActivable { get; }
}
