using UnityEngine;

// The garage camera rig: Reset puts the main camera back at the rig's origin, looking ahead.
internal sealed class CameraRigController
{
	public void Reset()
	{
		Camera camera = Camera.main;
		// Camera.main is null when no enabled camera is tagged MainCamera, and then nothing moves.
		if (camera != null)
		{
			camera.transform.position = Vector3.zero;
			camera.transform.rotation = Quaternion.identity;
		}
	}
}
