/*
 * An enum declared with no members; its default value is zero.
 */
namespace Simulation.Hardware.Weapons
{
	internal enum WeaponState
	{
	}
}
