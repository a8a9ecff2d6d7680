using UnityEngine;

// Ray casts of weapons against the battle's colliders.
internal static class PhysicsQuery
{
	internal struct CastRay
	{
		public Vector3 origin;
		public Vector3 direction;
		public float maxDistance;
	}

	internal struct CastFilter
	{
		public HardpointService hardpointService;
		public ColliderSource colliderSource;
		public AudioService audioService;
		public HitEffects hitEffects;
		public int layerMask;
		public bool isSecondary;
	}

	// Marks the first slot of hits when the ray meets a collider on the filter's layers within its distance.
	public static void Cast(ref CastRay ray, ref CastFilter filter, CastHit[] hits, bool includeTriggers)
	{
		hits[0].hit = Physics.Raycast(ray.origin, ray.direction, ray.maxDistance, filter.layerMask);
	}
}
