/// <summary>
/// A sealed class with no fields or methods and no state.
/// </summary>
internal sealed class LobbyPlayerListView
{
}
