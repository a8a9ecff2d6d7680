using Simulation.Hardware.Weapons;
using UnityEngine;

// Where a shot hit one target: the target's kind, the point and the surface's normal, the target's rigidbody and grid.
internal sealed class TargetHit
{
	public readonly TargetType targetType;
	public readonly Vector3 hitPoint;
	public readonly Vector3 hitNormal;
	public readonly Rigidbody rigidbody;
	public readonly GridService grid;

	/// <summary>
	/// The engine stores the first hit on each target in a shot, so hitPoint and hitNormal are that
	/// hit's.
	/// </summary>
	public TargetHit(TargetType targetType, Vector3 hitPoint, Vector3 hitNormal, Rigidbody rigidbody, GridService grid)
	{
		this.targetType = targetType;
		this.hitPoint = hitPoint;
		this.hitNormal = hitNormal;
		this.rigidbody = rigidbody;
		this.grid = grid;
	}
}
