/// <summary>
/// An internal interface declaring no members; implementing it adds no obligations.
/// </summary>
internal interface TrajectoryComponent
{
}
