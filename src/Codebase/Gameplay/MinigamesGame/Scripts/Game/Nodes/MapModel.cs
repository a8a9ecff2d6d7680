/// <summary>
/// An internal interface that declares no members at all.
/// </summary>
internal interface MapModel
{
}
