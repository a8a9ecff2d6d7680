/*
 * Shows one pooled indicator per tracked target id, up to a capacity. Each indicator is parented
 * to the local player's rigidbody at its center of mass and turned each tick toward the target's
 * world center of mass. Calls must come in order: dependency injection creates the dictionaries,
 * Initialize sets prefab and capacity and preallocates, then SyncTargets and Tick run. _indicators
 * and _targetBodies share the same keys and are added to and removed from together.
 */
using System;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class TargetPool : IDependenciesInjectedListener, ITickable, ITickableBase
{
    private readonly Func<GameObject> _onCreate;
    private Dictionary<int, GameObject> _indicators;
    private Dictionary<int, Rigidbody> _targetBodies;
    private FasterList<int> _toRemove;
    private GameObject _prefab;
    private int _capacity;
    private GameObjectPool _pool;
    private AudioService _targetLookup;
    private ColliderSource _playerProvider;
    private NodeFactory _rigidbodyProvider;
    /// <summary>
    /// Limit on the absolute dot product between an indicator's forward and the camera's right
    /// before UpdateIndicators switches up vector.
    /// </summary>
    private float _alignmentThreshold = 0.9f;

    public TargetPool()
    {
        // Caching the method group as one delegate lets Preallocate and every Use pass the same
        // instance.
        _onCreate = CreateIndicator;
    }

    void IDependenciesInjectedListener.OnDependenciesInjected()
    {
        _indicators = new Dictionary<int, GameObject>();
        _targetBodies = new Dictionary<int, Rigidbody>();
    }

    [Inject]
    internal GameObjectPool Pool
    {
        get { return _pool; }
        set { _pool = value; }
    }

    [Inject]
    internal AudioService TargetLookup
    {
        get { return _targetLookup; }
        set { _targetLookup = value; }
    }

    [Inject]
    internal ColliderSource PlayerProvider
    {
        get { return _playerProvider; }
        set { _playerProvider = value; }
    }

    [Inject]
    internal NodeFactory RigidbodyProvider
    {
        get { return _rigidbodyProvider; }
        set { _rigidbodyProvider = value; }
    }

    internal void Initialize(GameObject prefab, int capacity)
    {
        _prefab = prefab;
        _capacity = capacity;
        _toRemove = new FasterList<int>(_capacity);
        Preallocate();
    }

    /// <summary>
    /// Only the keys of targets are read. Stale ids are removed first so their slots can be
    /// refilled; with capacity 3, indicators 1, 2, 3 and targets 2, 4, 5, id 1 is released, 4 is
    /// added, and 5 waits for a later call.
    /// </summary>
    public void SyncTargets(Dictionary<int, int> targets)
    {
        RemoveStale(targets);
        if (_indicators.Count == _capacity)
            return;

        foreach (int id in targets.Keys)
        {
            if (!_indicators.ContainsKey(id) && _indicators.Count < _capacity)
                _indicators[id] = UseIndicator(id);
        }
    }

    private GameObject CreateIndicator()
    {
        return Pool.AddRecycleOnDisableForGameObject(_prefab, true, true);
    }

    public void Tick(float deltaTime)
    {
        if (_indicators.Count > 0)
            UpdateIndicators();
    }

    private void RemoveStale(Dictionary<int, int> targets)
    {
        _toRemove.Clear();

        // Ids are collected first because the dictionary cannot be changed while it is enumerated.
        foreach (int id in _indicators.Keys)
        {
            if (!targets.ContainsKey(id))
                _toRemove.Add(id);
        }

        foreach (int id in _toRemove)
        {
            GameObject indicator = _indicators[id];
            // Indicators come from AddRecycleOnDisableForGameObject, and deactivating is the only
            // release step taken here.
            indicator.SetActive(false);
            _indicators.Remove(id);
            _targetBodies.Remove(id);
        }
    }

    private void Preallocate()
    {
        Pool.Preallocate(_prefab.name, _capacity, _onCreate);
    }

    private GameObject UseIndicator(int id)
    {
        GameObject indicator = Pool.Use(_prefab.name, _onCreate);

        int localTargetId = TargetLookup.GetNodeId(TargetType.Player, PlayerProvider.GetLocalPlayerId());
        Rigidbody localBody = RigidbodyProvider.GetRigidbody(TargetType.Player, localTargetId);
        // The indicator is attached to the local player's body; centerOfMass is in the body's
        // local space, which matches localPosition.
        indicator.transform.parent = localBody.transform;
        indicator.transform.localPosition = localBody.centerOfMass;

        _targetBodies[id] = RigidbodyProvider.GetRigidbody(TargetType.Player, TargetLookup.GetNodeId(TargetType.Player, id));
        indicator.transform.LookAt(_targetBodies[id].worldCenterOfMass, Vector3.up);
        indicator.SetActive(true);

        return indicator;
    }

    private void UpdateIndicators()
    {
        foreach (KeyValuePair<int, GameObject> pair in _indicators)
        {
            GameObject indicator = _indicators[pair.Key];
            Vector3 targetCenter = _targetBodies[pair.Key].worldCenterOfMass;
            // Camera right is used as the up hint; when forward ends up nearly parallel to it,
            // that hint gives an unstable rotation, so LookAt is redone with camera up.
            indicator.transform.LookAt(targetCenter, Camera.main.transform.right);

            if (Mathf.Abs(Vector3.Dot(indicator.transform.forward, Camera.main.transform.right)) > _alignmentThreshold)
                indicator.transform.LookAt(targetCenter, Camera.main.transform.up);
        }
    }
}
