using UnityEngine;

// The rule every placement keeps: the cube's grid position lies inside the build zone (grid positions are bytes).
internal abstract class PlacementRuleBase : IPlacementValidator
{
	public virtual bool IsPlacementValid(Vector3 position, Quaternion rotation, CubeTypeID id)
	{
		// Bounds are inclusive, 0 to 255 on each axis: 255 passes, 255.5 fails. Rotation and type
		// are not checked here.
		return position.x >= 0f && position.y >= 0f && position.z >= 0f && position.x <= byte.MaxValue && position.y <= byte.MaxValue && position.z <= byte.MaxValue;
	}
}
