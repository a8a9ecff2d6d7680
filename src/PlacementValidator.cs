/// <summary>
/// An empty sealed class: it has no fields or methods.
/// </summary>
internal sealed class PlacementValidator
{
}
