/*
 * Part of the hit-effect spawner: after injection it registers OnTargetDamaged with Targeting's
 * damage listeners, and SpawnEffectObject takes a HitEffect from EffectPool, handing it a builder
 * that adds ParticlesLifetime, then activates the effect.
 */
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

internal sealed partial class TargetEffectSpawner
{
	const string HitEffectPrefab = "HitEffect";

	[Inject]
	internal IGameObjectFactory EffectFactory { private get; set; }

	public void OnDependenciesInjected()
	{
		Targeting.AddDamageListener(OnTargetDamaged);
	}

	// A pooled hit effect, playing until its particles end.
	GameObject SpawnEffectObject()
	{
		GameObject effect = EffectPool.Use(HitEffectPrefab, () =>
		{
			GameObject built = EffectFactory.Build(HitEffectPrefab);
			built.AddComponent<ParticlesLifetime>();
			return built;
		});
		effect.SetActive(true);
		return effect;
	}
}
