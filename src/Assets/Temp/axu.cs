using Simulation.Hardware.Weapons;
using UnityEngine;

// Where a shot hit one target: the target's kind, the point and the surface's normal, the target's rigidbody and grid.
internal sealed class axu
{
	public readonly TargetType sjj;
	public readonly Vector3 sjk;
	public readonly Vector3 sjl;
	public readonly Rigidbody sjm;
	public readonly GridService grid;

	public axu(TargetType targetType, Vector3 hitPoint, Vector3 hitNormal, Rigidbody rigidbody, GridService grid)
	{
		sjj = targetType;
		sjk = hitPoint;
		sjl = hitNormal;
		sjm = rigidbody;
		this.grid = grid;
	}
}
