internal sealed class PlacementValidator
{
}
