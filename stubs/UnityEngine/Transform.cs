// Stand-in for UnityEngine's Transform: a real parent/child hierarchy with local and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		internal Transform() { }
		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		internal Transform root { get { return _parent == null ? this : _parent.root; } }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == _parent) return;
			for (Transform t = parent; t != null; t = t._parent) if (t == this) return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			_parent?.children.Remove(this);
			_parent = parent;
			parent?.children.Add(this);
			// Only position and rotation are restored here, and localScale is left unchanged.
			// Unity, when worldPositionStays is true, also adjusts the scale so that the world
			// scale stays the same.
			if (worldPositionStays) { position = pos; rotation = rot; }
			bool now = gameObject.activeInHierarchy;
			if (was != now) gameObject.Propagate(now);
		}
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent == null ? local : _parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = localScale, l = Quaternion.Inverse(localRotation) * ((_parent == null ? p : _parent.InverseTransformPoint(p)) - localPosition);
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, worldUp);
		}
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }
	}
}
