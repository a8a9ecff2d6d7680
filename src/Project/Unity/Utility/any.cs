using Simulation.Hardware.Weapons;
using UnityEngine;

internal static class any
{
	// Grid cells are one world unit wide on every kind of target.
	public static Vector3 pua(Int3 gridOffset, TargetType targetType)
	{
		return gridOffset.ToVector3();
	}
}
