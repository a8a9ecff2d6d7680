/*
 * Declares an empty struct with no fields or methods.
 */
namespace Simulation.Hardware.Weapons
{
	internal struct Cylinder
	{
	}
}
