namespace Simulation.Hardware.Weapons
{
	/// <summary>
	/// Declares an empty interface with nothing for implementers to provide.
	/// </summary>
	internal interface IWeaponSpinTransformComponent
	{
	}
}
