/*
 * Records placement results per cube; each later call overrides the earlier one.
 */
using System.Collections.Generic;
using UnityEngine;

// The build-mode cubes shown as wrongly placed.
internal sealed class CollisionIndicatorManagementComponent : ICollisionIndicatorManagementComponent
{
	public readonly HashSet<GameObject> invalidCubes = new HashSet<GameObject>();

	public void SetPlacementValid(GameObject cube, bool valid)
	{
		// HashSet holds each cube once, and removing an absent cube does nothing.
		if (valid)
			invalidCubes.Remove(cube);
		else
			invalidCubes.Add(cube);
	}
}
