/*
 * Registers the single in-game stat for cubes destroyed in protection with the stat provider base.
 */
using Simulation;

internal sealed class DestroyedCubesInProtectionStat : InGameStatProvider
{
	protected override void RegisterStats()
	{
		RegisterStat(InGameStatId.DestroyedCubesInProtection);
	}
}
