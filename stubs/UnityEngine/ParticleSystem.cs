// Stand-in for UnityEngine's ParticleSystem: a component holding how long one play of its particles lasts; no particles are simulated or drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float duration { get; set; } = 5f;
	}
}
