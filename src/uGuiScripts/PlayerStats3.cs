/// <summary>
/// An empty interface that declares no members of its own.
/// </summary>
internal interface PlayerStats3
{
}
