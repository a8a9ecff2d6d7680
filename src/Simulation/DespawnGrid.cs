/*
 * Declares an empty sealed class that holds no state or behaviour.
 */
namespace Simulation
{
	internal sealed class DespawnGrid
	{
	}
}
