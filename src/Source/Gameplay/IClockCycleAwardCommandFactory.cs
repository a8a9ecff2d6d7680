/// <summary>
/// Declares an empty factory interface with no members to implement.
/// </summary>
internal interface IClockCycleAwardCommandFactory
{
}
