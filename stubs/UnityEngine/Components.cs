// Stand-in for UnityEngine's Camera (orthographic viewport to world), Renderer, Material, Animation, Animator and AnimationCurve: plain components and assets holding their values; no rendering.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); } }
		public float orthographicSize = 1f;
		// An orthographic camera's view: the viewport's centre on the camera, its height twice orthographicSize.
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float aspect = (float)Screen.width / Screen.height;
			return transform.TransformPoint(new Vector3((position.x * 2f - 1f) * orthographicSize * aspect, (position.y * 2f - 1f) * orthographicSize, position.z));
		}
	}
	public class Renderer : Component { }
	public class Material : Object { }
	public class Animator : Behaviour { }
	public class AnimationCurve { }
	public class Animation : Behaviour
	{
		// Length in seconds of the clip played from the moment the component is added (playAutomatically).
		public float clipLength;
		readonly float startTime = Time.time;
		public bool isPlaying { get { return isActiveAndEnabled && Time.time < startTime + clipLength; } }
	}
}
