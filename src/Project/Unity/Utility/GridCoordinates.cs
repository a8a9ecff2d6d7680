using Simulation.Hardware.Weapons;
using UnityEngine;

internal static class GridCoordinates
{
	// Grid cells are one world unit wide on every kind of target.
	public static Vector3 OffsetToLocal(Int3 gridOffset, TargetType targetType)
	{
		return gridOffset.ToVector3();
	}

	// The world position of a cell of a target's grid.
	public static Vector3 CellToWorld(Byte3 cell, Rigidbody target, TargetType targetType)
	{
		// The cell's bytes widen to Int3. The target's transform then takes the point to world
		// space, with its scale and rotation.
		return target.transform.TransformPoint(OffsetToLocal((Int3)cell, targetType));
	}
}
