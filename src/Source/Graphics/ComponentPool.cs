using System;
using Svelto.IoC;
using UnityEngine;

// Pools of reusable components by name, kept as their GameObjects in the GameObject pool.
internal sealed class ComponentPool
{
    [Inject]
    internal GameObjectPool Pool { private get; set; }

    public void Preallocate<T>(string poolName, int size, Func<T> onCreate) where T : Component
    {
        // Only the GameObject is pooled. The component is fetched again from it on each use.
        Pool.Preallocate(poolName, size, () => onCreate().gameObject);
    }

    public T Use<T>(string poolName, Func<T> onCreate) where T : Component
    {
        // Returns null if the pooled GameObject under this name has no T.
        return Pool.Use(poolName, () => onCreate().gameObject).GetComponent<T>();
    }
}
