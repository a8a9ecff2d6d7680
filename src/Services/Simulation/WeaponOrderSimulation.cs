/*
 * Declares an empty sealed class with no fields or methods.
 */
namespace Services.Simulation
{
	internal sealed class WeaponOrderSimulation
	{
	}
}
