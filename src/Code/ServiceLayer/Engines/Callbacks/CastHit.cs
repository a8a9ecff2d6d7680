using Simulation.Hardware.Weapons;
using UnityEngine;

// One hit of a cast: whether it hit, the kind and id of the target hit, where, the surface's normal and the cube hit.
internal struct CastHit
{
	public bool hit;
	public TargetType mvz;
	public int mwa;
	public Vector3 mwb;
	public Vector3 mwc;
	public HitCube mwg;
}

// The cube a cast hit: its cell on the target's grid.
internal struct HitCube
{
	public Byte3 jsh;
}
