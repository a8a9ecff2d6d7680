/*
 * Declares an empty sealed class with no members at all.
 */
namespace Services.Simulation
{
	internal sealed class SpawnController
	{
	}
}
