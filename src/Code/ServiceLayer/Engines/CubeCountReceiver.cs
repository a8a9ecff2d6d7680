/*
 * Keys are value tuples of target type and id, so one id under two types stays separate.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;

// Keeps the latest cube counts of each target.
internal sealed class CubeCountReceiver
{
	internal readonly Dictionary<(TargetType, int), CubeCounter.CubeCountContext> counts = new Dictionary<(TargetType, int), CubeCounter.CubeCountContext>();

	public void ReceiveCubeCounts(TargetType targetType, int id, CubeCounter.CubeCountContext context)
	{
		// Indexer assignment adds or overwrites, never throwing on a repeated key.
		counts[(targetType, id)] = context;
	}
}
