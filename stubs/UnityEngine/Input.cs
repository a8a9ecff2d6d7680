// Stand-in for UnityEngine's Input and KeyCode: key and mouse-button state fed by EngineHost.SetKey/SetMouseButton.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		internal static readonly bool[] mouse = new bool[3], lastMouse = new bool[3];
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return mouse[button] && !lastMouse[button]; }
		// A key or a mouse button went down in this frame.
		public static bool anyKeyDown { get { return !lastKeys.IsSupersetOf(keys) || GetMouseButtonDown(0) || GetMouseButtonDown(1) || GetMouseButtonDown(2); } }
		internal static void EndFrame()
		{
			mouse.CopyTo(lastMouse, 0);
			lastKeys.Clear();
			lastKeys.UnionWith(keys);
		}
		internal static void Clear()
		{
			keys.Clear();
			lastKeys.Clear();
			System.Array.Clear(mouse, 0, 3);
			System.Array.Clear(lastMouse, 0, 3);
		}
	}
}
