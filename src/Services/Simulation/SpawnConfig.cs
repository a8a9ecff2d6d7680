/*
 * Declares an empty sealed class that holds no state or behaviour.
 */
namespace Services.Simulation
{
	internal sealed class SpawnConfig
	{
	}
}
