namespace Simulation.Hardware.Weapons
{
	/// <summary>
	/// Declares an empty interface; implementing it adds no members.
	/// </summary>
	internal interface IWeaponSpinStatsComponent
	{
	}
}
