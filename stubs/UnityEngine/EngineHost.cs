// Stand-in for the Unity player loop: EngineHost is the host side (not a Unity API) that the example program and tests drive.
// Host API:
//   EngineHost.FixedDeltaTime            seconds each frame advances Time by (default 1/60)
//   EngineHost.RunFrame()                one frame: what the Photon peers received (answers, events, status changes), Start
//                                        (before a behaviour's first update), FixedUpdate, Update, coroutines
//                                        (yield null / WaitForSeconds / nested IEnumerator / Coroutine), LateUpdate,
//                                        WaitForEndOfFrame coroutines, then the Object.Destroy calls of the frame
//   EngineHost.RunFrames(n), EngineHost.RunUntil(condition, maxFrames) (true once condition holds, checked before each frame)
//   EngineHost.UnloadScene()             destroys every root GameObject not marked with Object.DontDestroyOnLoad
//   EngineHost.Reset()                   destroys everything; clears PlayerPrefs, input, Time, Resources.HostPrefabs and the records below
//   EngineHost.SetKey(key, held), EngineHost.SetMouseButton(button, held)   input state for the coming frames; Input's
//                                        ...Down answers true in the first frame a key/button is held
//   EngineHost.QuitCount, EngineHost.OpenedUrls   records of Application.Quit and Application.OpenURL calls
//   EngineHost.LevelRequested            event: a level the game loads (Application.LoadLevel[Additive]Async); at the end of the
//                                        frame the scene is unloaded (unless additive), then the host builds the level's scene
//                                        in its handler, and the load is done; EngineHost.RequestedLevels records the names
//   EngineHost.Scenes                    the host's builders of scenes by level name: a requested level that has one is
//                                        built by it after the unload, before LevelRequested
// Messages (Awake, OnEnable, Start, Update, ...) are found by reflection; an exception in one is logged (Debug.LogException)
// and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		public static float FixedDeltaTime { get; set; } = 1f / 60f;
		public static int QuitCount { get; internal set; }
		public static readonly List<string> OpenedUrls = new List<string>();
		public static event Action<string> LevelRequested;
		public static readonly List<string> RequestedLevels = new List<string>();
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		static readonly List<(string name, bool additive, AsyncOperation operation)> levels = new List<(string, bool, AsyncOperation)>();
		public static void RunFrame()
		{
			Time.Advance(FixedDeltaTime);
			ExitGames.Client.Photon.PhotonPeer.DeliverArrived();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
			Call("FixedUpdate");
			Call("Update");
			ResumeCoroutines(false);
			Call("LateUpdate");
			ResumeCoroutines(true);
			while (pendingDestroy.Count > 0)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list) o.DestroyNow();
			}
			foreach (var level in levels.ToArray())
			{
				levels.Remove(level);
				if (!level.additive) UnloadScene();
				Action build;
				if (Scenes.TryGetValue(level.name, out build)) build();
				if (LevelRequested != null) LevelRequested(level.name);
				level.operation.isDone = true;
			}
			Input.EndFrame();
		}
		public static void RunFrames(int n) { for (int i = 0; i < n; i++) RunFrame(); }
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				RunFrame();
			}
			return condition();
		}
		public static void UnloadScene()
		{
			foreach (GameObject go in gameObjects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad) go.DestroyNow();
		}
		public static void Reset()
		{
			foreach (GameObject go in gameObjects.ToArray()) if (go.transform.parent == null) go.DestroyNow();
			gameObjects.Clear();
			behaviours.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			PlayerPrefs.values.Clear();
			Input.Clear();
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f;
			Time.frameCount = 0;
			FixedDeltaTime = 1f / 60f;
			QuitCount = 0;
			OpenedUrls.Clear();
			RequestedLevels.Clear();
			Scenes.Clear();
			levels.Clear();
			Resources.HostPrefabs.Clear();
			ExitGames.Client.Photon.PhotonPeer.ForgetArrived();
		}
		internal static AsyncOperation RequestLevel(string name, bool additive)
		{
			var operation = new AsyncOperation();
			RequestedLevels.Add(name);
			levels.Add((name, additive, operation));
			return operation;
		}
		public static void SetKey(KeyCode key, bool held) { if (held) Input.keys.Add(key); else Input.keys.Remove(key); }
		public static void SetMouseButton(int button, bool held) { Input.mouse[button] = held; }
		internal static void Call(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b.isActiveAndEnabled) Send(b, message);
		}
		internal static void Send(MonoBehaviour b, string message)
		{
			MethodInfo m;
			if (!messages.TryGetValue((b.GetType(), message), out m))
			{
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[(b.GetType(), message)] = m;
			}
			if (m == null) return;
			try
			{
				if (m.Invoke(b, null) is IEnumerator routine) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, root = routine };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c)
		{
			while (!c.done && c.stack.Count > 0)
			{
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); break; }
				// A routine that deactivated its own GameObject has been stopped.
				if (c.done) return;
				if (!more) { c.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				if (y is Coroutine other && other.done) continue;
				c.waitingOn = y;
				c.yieldFrame = Time.frameCount;
				c.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
				return;
			}
			Finish(c);
		}
		internal static void Finish(Coroutine c)
		{
			c.done = true;
			c.stack.Clear();
			coroutines.Remove(c);
		}
		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.waitingOn is WaitForEndOfFrame == endOfFrame
					&& (endOfFrame || c.yieldFrame < Time.frameCount && Time.time >= c.resumeAt && !(c.waitingOn is Coroutine o && !o.done)))
					Step(c);
		}
		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (ReferenceEquals(c.owner, owner) && (routine == null || c.root == routine)) Finish(c);
		}
	}
}
