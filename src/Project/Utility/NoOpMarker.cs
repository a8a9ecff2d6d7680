/// <summary>
/// Empty sealed class with no members, so its instances carry no state.
/// </summary>
sealed class NoOpMarker
{
}
