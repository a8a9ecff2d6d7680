// Stand-in for UnityEngine's GameObject: a component list with a Transform, active state with Awake/OnEnable/OnDisable, component queries, Find by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		bool _active = true;
		public Transform transform { get; }
		/// <summary>
		/// Any string is kept as the tag here, while Unity rejects a tag that is not defined in the
		/// project with an error.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			EngineHost.gameObjects.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (_active == value) return;
			bool was = activeInHierarchy;
			_active = value;
			if (was != activeInHierarchy) Propagate(value);
		}
		internal void Propagate(bool active)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed)
				{
					if (active) b.Activate();
					else { b.Deactivate(); EngineHost.StopCoroutines(b, null); }
				}
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject._active) child.gameObject.Propagate(active);
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b)
			{
				EngineHost.behaviours.Add(b);
				if (activeInHierarchy) b.Activate();
			}
			return c;
		}
		IEnumerable<Component> Live(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return Live(type).FirstOrDefault(); }
		public T[] GetComponents<T>() { return Live(typeof(T)).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}
		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(GetComponents<T>());
			foreach (Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent(typeof(T)) != null) return t.gameObject.GetComponent<T>();
			return default(T);
		}
		public static GameObject Find(string name)
		{
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			foreach (GameObject go in EngineHost.gameObjects.ToArray())
				if (go.transform.parent == null && go.activeInHierarchy)
				{
					Transform t = slash < 0 ? go.GetComponentsInChildren<Transform>().FirstOrDefault(d => d.name == path)
						: go.name == path.Substring(0, slash) ? go.transform.Find(path.Substring(slash + 1)) : null;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			return null;
		}
		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			bool active = activeInHierarchy;
			foreach (Component c in components.ToArray()) c.Detach(active);
			transform.SetParent(null, false);
			destroyed = true;
			EngineHost.gameObjects.Remove(this);
		}
	}
}
