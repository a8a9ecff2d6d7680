using UnityEngine;

// On a cube placed in build mode: until its placement is verified it sits on a layer of its own.
internal sealed class CubeCollisionCheckerComponent : MonoBehaviour
{
	public const int VerifiedCollisionLayer = 9;

	public void MoveToVerifiedCollisionLayer()
	{
		gameObject.layer = VerifiedCollisionLayer;
	}
}
