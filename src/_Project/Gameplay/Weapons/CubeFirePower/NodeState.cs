/// <summary>
/// An empty interface that declares no members.
/// </summary>
internal interface NodeState
{
}
