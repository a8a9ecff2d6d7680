using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using UnityEngine;

// The Rigidbody of each target node of the battle.
internal sealed class NodeFactory
{
	internal readonly Dictionary<(TargetType, int), Rigidbody> rigidbodies = new Dictionary<(TargetType, int), Rigidbody>();

	public Rigidbody GetRigidbody(TargetType type, int nodeId)
	{
		return rigidbodies[(type, nodeId)];
	}
}
