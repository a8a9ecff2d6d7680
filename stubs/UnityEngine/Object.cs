// Stand-in for UnityEngine's Object: instance ids, "destroyed equals null", end-of-frame Destroy, Instantiate of GameObject hierarchies, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		internal bool destroyed;
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID() { return id; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		/// <summary>
		/// This gives the type name without its namespace, as "Cube (GameObject)", where Unity
		/// gives the full name, as "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static void Destroy(Object obj) { if (!IsNull(obj)) EngineHost.pendingDestroy.Add(obj); }
		internal virtual void DestroyNow() { destroyed = true; }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A child object marks its whole root here, while Unity only warns and keeps nothing
			// when the target is not a root object or a component on one.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (GameObject go in EngineHost.gameObjects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
				{
					if (go is T g) found.Add(g);
					foreach (Component c in go.components) if (c is T t && !c.destroyed) found.Add(t);
				}
			return found.ToArray();
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }
		static Object Clone(Object original)
		{
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				var copy = (Object)original.MemberwiseClone();
				copy.id = ++nextId;
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(go, null, map);
			root.name = go.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component src && !(src is Transform))
					for (Type t = src.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue(pair.Value, Remap(f.GetValue(src), map));
			root.SetActive(go.activeSelf);
			return map[original];
		}
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.SetActive(parent != null && src.activeSelf);
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components.ToArray())
				if (!(c is Transform) && !c.destroyed)
				{
					var b = c as Behaviour;
					Component copy = go.AddComponent(c.GetType());
					if (b != null) ((Behaviour)copy).enabled = b.enabled;
					map[c] = copy;
				}
			foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map);
			return go;
		}
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			Type vt = value?.GetType();
			if (vt != null && vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(vt);
				foreach (object item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			return value;
		}
	}
}
