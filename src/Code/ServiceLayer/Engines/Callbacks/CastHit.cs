using Simulation.Hardware.Weapons;
using UnityEngine;

// One hit of a cast: whether it hit, the kind and id of the target hit, where, the surface's normal and the cube hit.
internal struct CastHit
{
	public bool hit;
	public TargetType targetType;
	/// <summary>
	/// Read together with targetType: the same id can name targets of different kinds.
	/// </summary>
	public int targetId;
	public Vector3 point;
	public Vector3 normal;
	public HitCube cube;
}

// The cube a cast hit: its cell on the target's grid.
internal struct HitCube
{
	public Byte3 cell;
}
