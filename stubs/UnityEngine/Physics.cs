// Stand-in for UnityEngine's Physics, RaycastHit, Bounds, Collider, BoxCollider and Rigidbody: raycasts against the world-space bounds of active, enabled colliders.
using System;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}
	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		internal virtual Bounds localBounds { get { return new Bounds(); } }
		public Bounds bounds
		{
			get
			{
				Bounds local = localBounds;
				Vector3 e = local.size / 2f, min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 p = transform.TransformPoint(local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
					min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
					max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
				}
				return new Bounds((min + max) / 2f, max - min);
			}
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Bounds localBounds { get { return new Bounds(center, size); } }
	}
	/// <summary>
	/// No physics step runs in this stub, so velocity is only stored and never moves anything,
	/// unlike Unity's simulated Rigidbody.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 centerOfMass { get; set; }
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
	}
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, maxDistance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 dir = direction.normalized;
			foreach (GameObject go in EngineHost.gameObjects)
				if (go.activeInHierarchy && (layerMask & 1 << go.layer) != 0)
					foreach (Component c in go.components)
						if (c is Collider col && col.enabled && !col.destroyed)
						{
							// A ray is tested against the world-space box around the collider, so
							// a rotated BoxCollider is hit by its enlarged axis-aligned bounds
							// rather than by its own shape as in Unity.
							Bounds b = col.bounds;
							float enter = 0f, exit = maxDistance;
							int axis = -1;
							bool miss = false;
							for (int i = 0; i < 3 && !miss; i++)
							{
								float lo = b.center[i] - b.size[i] / 2f, hi = b.center[i] + b.size[i] / 2f;
								if (Math.Abs(dir[i]) < 1e-8f) { miss = origin[i] < lo || origin[i] > hi; continue; }
								float t0 = (lo - origin[i]) / dir[i], t1 = (hi - origin[i]) / dir[i];
								if (t0 > t1) { float t = t0; t0 = t1; t1 = t; }
								if (t0 > enter) { enter = t0; axis = i; }
								exit = Math.Min(exit, t1);
								miss = enter > exit;
							}
							// A ray that starts inside a box keeps enter at 0 and hits it at
							// distance 0. Unity's Raycast does not detect a collider that the ray
							// starts inside.
							if (miss || enter >= hitInfo.distance) continue;
							Vector3 normal = Vector3.zero;
							if (axis >= 0) normal[axis] = dir[axis] > 0 ? -1f : 1f;
							else normal = -dir;
							hitInfo = new RaycastHit { point = origin + dir * enter, normal = normal, distance = enter, collider = col };
						}
			return hitInfo.collider != null;
		}
	}
}
