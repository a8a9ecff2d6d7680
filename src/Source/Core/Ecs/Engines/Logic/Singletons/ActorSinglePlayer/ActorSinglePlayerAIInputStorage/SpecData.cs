/// <summary>
/// An empty interface that declares no members to implement.
/// </summary>
internal interface SpecData
{
}
