/*
 * Declares an empty sealed class with no members at all.
 */
namespace Simulation.Hardware.Movement.Rotors
{
	internal sealed class RotorGraphics
	{
	}
}
