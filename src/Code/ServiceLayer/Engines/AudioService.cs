using System.Collections.Generic;
using Fabric;
using Simulation.Hardware.Weapons;

// Which machine (node) each player of the battle drives; filled as machines spawn. Also plays the hit sounds.
internal sealed class AudioService
{
	internal readonly Dictionary<(TargetType, int), int> nodeIds = new Dictionary<(TargetType, int), int>();

	internal void OnMachineSpawned(EntityDiedEvent spawned)
	{
		// Always keyed as a Player target. A later spawn of the same player replaces the node id.
		nodeIds[(TargetType.Player, spawned.targetId)] = spawned.Context.EntityId;
	}

	public int GetNodeId(TargetType type, int playerId)
	{
		// Throws KeyNotFoundException for a player that has not spawned, so check HasNodeId first.
		return nodeIds[(type, playerId)];
	}

	public bool HasNodeId(TargetType type, int playerId)
	{
		return nodeIds.ContainsKey((type, playerId));
	}

	// The Fabric hit event of a target type ("PlayerHitImpact"), with the hit's time and its longest time as parameters.
	public void Play(TargetType type, float time, float maxTime)
	{
		string hit = type + "HitImpact";
		EventManager.Instance.SetParameter(hit, "time", time, null);
		EventManager.Instance.SetParameter(hit, "maxTime", maxTime, null);
		EventManager.Instance.PostEvent(hit, EventAction.PlaySound);
	}

	public int GetPlayerId(TargetType type, int nodeId)
	{
		// Linear search over every entry. Returns -1 when no entry of that type maps to the node.
		foreach (KeyValuePair<(TargetType, int), int> pair in nodeIds)
			if (pair.Key.Item1 == type && pair.Value == nodeId) return pair.Key.Item2;
		return -1;
	}
}
