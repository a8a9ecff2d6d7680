using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

// Pools of reusable GameObjects by name: an object is free again once it is inactive.
internal sealed class GameObjectPool
{
    readonly Dictionary<string, List<GameObject>> _pools = new Dictionary<string, List<GameObject>>();

    public void Preallocate(string poolName, int size, Func<GameObject> onCreate)
    {
        List<GameObject> pool = GetPool(poolName);
        for (int i = 0; i < size; i++)
        {
            pool.Add(onCreate());
        }
    }

    public GameObject Use(string poolName, Func<GameObject> onCreate)
    {
        List<GameObject> pool = GetPool(poolName);
        foreach (GameObject pooled in pool)
        {
            if (pooled != null && !pooled.activeSelf)
            {
                return pooled;
            }
        }
        GameObject created = onCreate();
        pool.Add(created);
        return created;
    }

    // A copy of the prefab that goes back to its pool when it is turned off.
    public GameObject AddRecycleOnDisableForGameObject(GameObject prefab, bool startInactive, bool keepOnLoad)
    {
        GameObject instance = Object.Instantiate(prefab);
        instance.name = prefab.name;
        if (startInactive)
        {
            instance.SetActive(false);
        }
        if (keepOnLoad)
        {
            Object.DontDestroyOnLoad(instance);
        }
        return instance;
    }

    // A copy of the prefab that turns itself off, and so goes back to its pool, once its particle systems have played.
    public GameObject AddRecycleOnDisableForParticles(GameObject prefab, bool startInactive, bool keepOnLoad)
    {
        GameObject instance = AddRecycleOnDisableForGameObject(prefab, startInactive, keepOnLoad);
        instance.AddComponent<ParticlesLifetime>();
        return instance;
    }

    List<GameObject> GetPool(string poolName)
    {
        List<GameObject> pool;
        if (!_pools.TryGetValue(poolName, out pool))
        {
            pool = new List<GameObject>();
            _pools[poolName] = pool;
        }
        return pool;
    }
}

// Turns its GameObject off once the longest of its particle systems has played.
internal sealed class ParticlesLifetime : MonoBehaviour
{
    float _endTime;

    void OnEnable()
    {
        float duration = 0f;
        foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>(true))
        {
            duration = Math.Max(duration, particles.duration);
        }
        _endTime = Time.time + duration;
    }

    void Update()
    {
        if (Time.time >= _endTime)
        {
            gameObject.SetActive(false);
        }
    }
}
