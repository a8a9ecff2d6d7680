/// <summary>
/// Read-only access to an item descriptor, the interface's single member.
/// </summary>
internal interface AmmoPart
{
	ItemDescriptor itemDescriptor { get; }
}
