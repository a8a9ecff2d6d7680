using UnityEngine;

// Shows whether a cube placed in build mode sits where it may.
internal interface ICollisionIndicatorManagementComponent
{
	void SetPlacementValid(GameObject cube, bool valid);
}
