/*
 * Converts weapon hits into block damage and hands it to a command chosen by target type. Each
 * node added to the engine has OnHit subscribed to its hit dispatcher, and removal unsubscribes
 * it. For a local or main player's node, OnHit accumulates every hit's damage per target through
 * CubeDamage, sends one shot-damage record per damaged target, then clears the per-call maps.
 * Those maps, the block list and the shot-damage object are fields reused across calls.
 */
using System;
using System.Collections.Generic;
using Mothership;
using Simulation;
using Simulation.Functional;
using Simulation.Hardware.Weapons;
using Svelto.ECS;
using UnityEngine;
using Svelto.IoC;

internal sealed class TurretTargetingEngine : SingleNodeEngine<PlacementData2>, IEngine, IQueryableNodeEngine, IDependenciesInjectedListener
{
    private DefaultTargetingCommand defaultTargetingCommand;

    private TeamBaseTargetingCommand teamBaseTargetingCommand;

    private FusionTowerTargetingCommand fusionTowerTargetingCommand;

    private NodeFactory rigidbodies;

    private HitEffects weaponTargets;

    private TargetRegistry cubeDamage;

    private ICommandBuilder containerBuilder;

    private AmmoProvider shotIds;

    private IEngineNodeDB nodesDatabase;

    /// <summary>
    /// Per target id, the damage map filled by CubeDamage.AddCubeDamage; each key is added together
    /// with its hitInfoByTarget entry.
    /// </summary>
    private Dictionary<int, Dictionary<ChunkDamageEntry, int>> damageByTarget = new Dictionary<int, Dictionary<ChunkDamageEntry, int>>();

    private List<BlockData> blocks = new List<BlockData>();

    /// <summary>
    /// Holds only the first hit recorded for each target in a call, so its hit point and normal
    /// anchor the whole shot.
    /// </summary>
    private Dictionary<int, TargetHit> hitInfoByTarget = new Dictionary<int, TargetHit>();

    /// <summary>
    /// One instance is overwritten by Set for each target, so each command receives the same object
    /// every time.
    /// </summary>
    private ShotDamageData shotDamage = new ShotDamageData();

    /// <summary>
    /// The three commands are built once, after ContainerBuilder is injected, and are reused for
    /// every dispatch.
    /// </summary>
    void IDependenciesInjectedListener.OnDependenciesInjected()
    {
        this.defaultTargetingCommand = this.ContainerBuilder.Build<DefaultTargetingCommand>();
        this.teamBaseTargetingCommand = this.ContainerBuilder.Build<TeamBaseTargetingCommand>();
        this.fusionTowerTargetingCommand = this.ContainerBuilder.Build<FusionTowerTargetingCommand>();
    }

    [Svelto.IoC.Inject]
    internal NodeFactory Rigidbodies
    {
        private get
        {
            return this.rigidbodies;
        }
        set
        {
            this.rigidbodies = value;
        }
    }

    [Svelto.IoC.Inject]
    internal HitEffects WeaponTargets
    {
        private get
        {
            return this.weaponTargets;
        }
        set
        {
            this.weaponTargets = value;
        }
    }

    [Svelto.IoC.Inject]
    internal TargetRegistry CubeDamage
    {
        private get
        {
            return this.cubeDamage;
        }
        set
        {
            this.cubeDamage = value;
        }
    }

    [Svelto.IoC.Inject]
    internal ICommandBuilder ContainerBuilder
    {
        get
        {
            return this.containerBuilder;
        }
        private set
        {
            this.containerBuilder = value;
        }
    }

    [Svelto.IoC.Inject]
    internal AmmoProvider ShotIds
    {
        get
        {
            return this.shotIds;
        }
        private set
        {
            this.shotIds = value;
        }
    }

    protected override void Add(PlacementData2 node)
    {
        node.Input.GetHitsDispatcher().subscribers += new Action<InputPart, int>(this.OnHit);
    }

    /// <summary>
    /// A new delegate over the same instance and method compares equal, so this removes the one
    /// added in Add.
    /// </summary>
    protected override void Remove(PlacementData2 node)
    {
        node.Input.GetHitsDispatcher().subscribers -= new Action<InputPart, int>(this.OnHit);
    }

    private void OnHit(InputPart input, int nodeId)
    {
        PlacementData2 node;
        // Hits from nodes missing from the database, or not belonging to the local or main player,
        // are ignored.
        if (this.GetNodesDB().QueryNode<PlacementData2>(nodeId, out node) && node.Physics.IsLocalOrMainPlayer())
        {
            Vector3 tipPosition = node.Health.CubeTransform.position;
            CastHit[] hits = input.GetHits();
            int hitCount = input.GetHitCount();
            // Only the first hitCount entries are read, so the array may be longer than the count.
            for (int i = 0; i < hitCount; i++)
            {
                this.AccumulateHit(node, tipPosition, hits[i]);
            }
            this.DispatchDamage(node);
            this.damageByTarget.Clear();
            this.hitInfoByTarget.Clear();
        }
    }

    private void DispatchDamage(PlacementData2 node)
    {
        Dictionary<int, Dictionary<ChunkDamageEntry, int>>.Enumerator enumerator = this.damageByTarget.GetEnumerator();
        while (enumerator.MoveNext())
        {
            Dictionary<ChunkDamageEntry, int> value = enumerator.Current.Value;
            int key = enumerator.Current.Key;
            // This lookup always succeeds, because AccumulateHit adds a target to both maps at
            // once.
            TargetHit hitInfo = this.hitInfoByTarget[key];
            if (value.Count > 0)
            {
                this.blocks.Clear();
                this.CubeDamage.AddDamagedBlocks(key, value, ref this.blocks);
                if (this.blocks.Count > 0)
                {
                    // The offset is the hit point relative to the world position of the first
                    // damaged block's cell.
                    Vector3 offset = hitInfo.hitPoint - GridCoordinates.CellToWorld(this.blocks[0].Cell, hitInfo.rigidbody, hitInfo.targetType);
                    this.shotDamage.Set(node.Health.CubeTransform.position, hitInfo.hitPoint, offset, hitInfo.hitNormal, node.Physics.GetOwnerId(), node.Ammo.itemDescriptor, this.blocks, this.ShotIds.NextShotId(), 0);
                    this.ExecuteTargetingCommand(hitInfo.targetType, this.shotDamage);
                }
            }
        }
    }

    private void AccumulateHit(PlacementData2 node, Vector3 origin, CastHit hit)
    {
        TargetType targetType = hit.targetType;
        int targetId = hit.targetId;
        // Per-hit damage is split across projectiles and rounded up: damage 100, modifiers 1.5 and
        // 1, and 4 projectiles per shot give 150 / 4 = 37.5, so 38.
        int count = Mathf.CeilToInt(node.Animation.GetDamage() * node.Animation.GetSecondModifier() * node.Animation.GetThirdModifier() / node.projectileCount.GetProjectilesPerShot());
        // Hits on targets without a grid are dropped.
        if (this.WeaponTargets.HasGrid(hit.targetType, targetId))
        {
            GridService grid = this.WeaponTargets.GetGrid(hit.targetType, targetId);
            ChunkDamageEntry blockData = CubeFaceUtility.GetBlockData(hit.cube.cell, grid);
            Dictionary<ChunkDamageEntry, int> dictionary;
            if (!this.damageByTarget.TryGetValue(targetId, out dictionary))
            {
                dictionary = new Dictionary<ChunkDamageEntry, int>();
                this.damageByTarget.Add(targetId, dictionary);
                this.hitInfoByTarget.Add(targetId, new TargetHit(targetType, hit.point, hit.normal, this.Rigidbodies.GetRigidbody(targetType, targetId), grid));
            }
            this.CubeDamage.AddCubeDamage(blockData, count, node.Animation, ref dictionary);
        }
    }

    private void ExecuteTargetingCommand(TargetType targetType, ShotDamageData data)
    {
        // Other target types get no command, so their damage is discarded.
        if (targetType == TargetType.Player)
        {
            this.defaultTargetingCommand.Inject(data).Execute();
        }
        else if (targetType == TargetType.TeamBase)
        {
            this.teamBaseTargetingCommand.Inject(data).Execute();
        }
        else if (targetType == TargetType.FusionTower)
        {
            this.fusionTowerTargetingCommand.Inject(data).Execute();
        }
    }

    private IEngineNodeDB GetNodesDB()
    {
        return this.nodesDatabase;
    }

    /// <summary>
    /// OnHit reads the database through this setter's field, so it must be set before any hit
    /// arrives.
    /// </summary>
    public IEngineNodeDB nodesDB
    {
        set
        {
            this.nodesDatabase = value;
        }
    }
}
