using System.Collections.Generic;
using Simulation.Hardware.Weapons;

// Which machine (node) each player of the battle drives; filled as machines spawn.
internal sealed class AudioService
{
	internal readonly Dictionary<(TargetType, int), int> nodeIds = new Dictionary<(TargetType, int), int>();

	public int GetNodeId(TargetType type, int playerId)
	{
		return nodeIds[(type, playerId)];
	}

	public int GetPlayerId(TargetType type, int nodeId)
	{
		foreach (KeyValuePair<(TargetType, int), int> pair in nodeIds)
			if (pair.Key.Item1 == type && pair.Value == nodeId) return pair.Key.Item2;
		return -1;
	}
}
