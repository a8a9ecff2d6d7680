/// <summary>
/// Has no members, so an instance carries no state.
/// </summary>
internal sealed class EmptyHolder
{
}
