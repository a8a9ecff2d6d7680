// Stand-in for NGUI's UICamera event state: the touch, hovered object and camera of the current event; UICamera.Click is the host's mouse click.
using System;
using System.Reflection;
using UnityEngine;

public static class UICamera
{
	// pos: screen position in pixels (Vector2 in NGUI; only x and y are read).
	public class MouseOrTouch { public Vector3 pos; }
	public static Camera currentCamera;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static int currentTouchID = -1;
	public static GameObject hoveredObject;
	// Host side: a click on a GameObject with touch -1 (left), -2 (right) or -3 (middle mouse button); as NGUI does, it sends OnClick to the object's behaviours.
	public static void Click(GameObject go, int touchID = -1)
	{
		if (go == null || !go.activeInHierarchy) return;
		hoveredObject = go;
		currentTouchID = touchID;
		foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = null;
			for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			try { m?.Invoke(b, null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}
	}
}
