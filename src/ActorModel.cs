/// <summary>
/// An empty interface that declares no members for implementers.
/// </summary>
internal interface ActorModel
{
}
