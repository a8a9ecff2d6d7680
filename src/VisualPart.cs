/// <summary>
/// An interface with no members, usable only as a type marker.
/// </summary>
internal interface VisualPart
{
}
