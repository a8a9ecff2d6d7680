// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour: parts of a GameObject; MonoBehaviour messages (found by reflection) and coroutines run by EngineHost.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		// Calls the method of that name taking the value on every behaviour of the GameObject.
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour b in gameObject.GetComponents<MonoBehaviour>())
			{
				// If no behaviour has a matching method, this stub does nothing, while Unity's
				// default logs an error. A null value throws here.
				System.Reflection.MethodInfo m = b.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new[] { value.GetType() }, null);
				if (m != null) m.Invoke(b, new[] { value });
			}
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		internal override void DestroyNow()
		{
			// Destroying a Transform is silently ignored here, while Unity refuses it with an
			// error.
			if (destroyed || this is Transform) return;
			Detach(gameObject.activeInHierarchy);
			gameObject.components.Remove(this);
		}
		internal virtual void Detach(bool active) { destroyed = true; }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour b && gameObject.activeInHierarchy) { if (value) b.Activate(); else b.Deactivate(); }
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, onEnabled, started;
		internal void Activate()
		{
			if (!awoken) { awoken = true; EngineHost.Send(this, "Awake"); }
			if (enabled && !onEnabled && !destroyed && gameObject.activeInHierarchy) { onEnabled = true; EngineHost.Send(this, "OnEnable"); }
		}
		internal void Deactivate()
		{
			if (onEnabled) { onEnabled = false; EngineHost.Send(this, "OnDisable"); }
		}
		internal override void Detach(bool active)
		{
			Deactivate();
			if (awoken) EngineHost.Send(this, "OnDestroy");
			EngineHost.StopCoroutines(this, null);
			EngineHost.behaviours.Remove(this);
			destroyed = true;
		}
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { EngineHost.StopCoroutines(this, null); }
	}
}
