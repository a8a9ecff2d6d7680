/// <summary>
/// An empty interface: implementers add no methods or properties for it.
/// </summary>
internal interface IStaticDataEntity
{
}
