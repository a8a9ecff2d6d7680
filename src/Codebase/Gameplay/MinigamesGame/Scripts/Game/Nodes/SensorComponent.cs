/// <summary>
/// An internal interface that declares no members, so any type may implement it.
/// </summary>
internal interface SensorComponent
{
}
