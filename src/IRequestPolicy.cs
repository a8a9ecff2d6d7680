/// <summary>
/// Empty; bound to ReadinessGate and built once the main context initialises.
/// </summary>
internal interface IRequestPolicy
{
}
