namespace Simulation.Hardware.Weapons
{
	/// <summary>
	/// Declares an empty sealed class that holds no state or behaviour.
	/// </summary>
	internal sealed class TargetInfo
	{
	}
}
