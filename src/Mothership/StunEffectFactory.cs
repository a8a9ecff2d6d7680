/*
 * Both public methods store the prefab before calling the pool, because the build delegate reads
 * it only when the pool must make a new instance. Spawn then sets every child particle system's
 * duration, the position and the scale before activating the effect.
 */
using System;
using Svelto.IoC;
using UnityEngine;

// Builds, pools and places the EMP stun effects, each playing for the stun's duration.
internal sealed class StunEffectFactory
{
    GameObject _prefab;
    readonly Func<GameObject> _build;

    public StunEffectFactory()
    {
        // Reads _prefab when the pool calls it, so it builds whichever prefab was passed in last.
        _build = () => Pool.AddRecycleOnDisableForParticles(_prefab, true, true);
    }

    [Inject]
    internal GameObjectPool Pool { private get; set; }

    public void Preallocate(GameObject prefab, int size)
    {
        _prefab = prefab;
        Pool.Preallocate(prefab.name, size, _build);
    }

    public void Spawn(GameObject prefab, Vector3 position, float duration, Vector3 scale)
    {
        _prefab = prefab;
        GameObject effect = Pool.Use(prefab.name, _build);
        foreach (ParticleSystem particles in effect.GetComponentsInChildren<ParticleSystem>(true))
        {
            particles.duration = duration;
        }
        effect.transform.position = position;
        effect.transform.localScale = scale;
        effect.SetActive(true);
    }
}
