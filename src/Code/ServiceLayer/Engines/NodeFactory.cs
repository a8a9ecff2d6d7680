using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using UnityEngine;

// The Rigidbody of each target node of the battle; a machine's as it spawns.
internal sealed class NodeFactory
{
	internal readonly Dictionary<(TargetType, int), Rigidbody> rigidbodies = new Dictionary<(TargetType, int), Rigidbody>();

	internal void OnMachineSpawned(EntityDiedEvent spawned)
	{
		rigidbodies[(TargetType.Player, spawned.Context.EntityId)] = spawned.Context.Targets[0].Rigidbody;
	}

	public Rigidbody GetRigidbody(TargetType type, int nodeId)
	{
		return rigidbodies[(type, nodeId)];
	}
}
