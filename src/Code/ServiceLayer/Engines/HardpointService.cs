using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using UnityEngine;

// The root GameObject of each target (machine, team base...) of the battle, by target type and id.
internal sealed class HardpointService
{
	internal readonly Dictionary<(TargetType, int), GameObject> roots = new Dictionary<(TargetType, int), GameObject>();

	public GameObject afod(TargetType type, int id)
	{
		return roots[(type, id)];
	}

	public int afoe(TargetType type, GameObject root)
	{
		foreach (KeyValuePair<(TargetType, int), GameObject> pair in roots)
			if (pair.Key.Item1 == type && pair.Value == root) return pair.Key.Item2;
		return -1;
	}
}
