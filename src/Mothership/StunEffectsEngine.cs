/*
 * Spawns visual and sound effects for EMP stuns. It tracks EMP device, local player and stunnable
 * machine nodes as the entity system adds and removes them, subscribes to their events, and picks
 * ally or enemy prefabs by team. Effects come from pools that are preallocated when an EMP device
 * node arrives. Network stun messages arrive through an observer registered in the constructor and
 * removed on framework destruction. _prefabToBuild is shared state: each spawn sets it just before
 * a pool call, because the pool's build callback reads it to create any new instance.
 */
using System;
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Observer;
using UnityEngine;

internal sealed class StunEffectsEngine : IWaitForFrameworkDestruction, IEngine, INodesEngine, IQueryableNodeEngine, INodeEngine<INode>
{
    /// <summary>
    /// This is the prefab the pool's build callback creates. It must be set right before any pool
    /// call that may build a new instance.
    /// </summary>
    private GameObject _prefabToBuild;
    /// <summary>
    /// Holds the delegate for BuildEffect. It is assigned in PreallocateEffects and reused for
    /// every pool call.
    /// </summary>
    private Func<GameObject> _onBuildEffect;
    private NetworkStunObserver _networkStunObserver;
    /// <summary>
    /// The last EMP device node added. Network stun messages use it to choose prefabs, since they
    /// carry no locator ID.
    /// </summary>
    private EmpDeviceNode _empDeviceNode;
    private LocalPlayerNode _localPlayerNode;
    /// <summary>
    /// Captured once at construction, so later quality changes do not affect the camera stun check.
    /// </summary>
    private string _qualityLevelName;

    public StunEffectsEngine(NetworkStunObserver networkStunObserver)
    {
        _networkStunObserver = networkStunObserver;
        _networkStunObserver.AddAction(new ObserverAction<NetworkStunnedMachineData>(OnNetworkStunnedMachine));

        _qualityLevelName = QualitySettings.names[QualitySettings.GetQualityLevel()];
    }

    [Inject]
    internal GameObjectPool Pool { private get; set; }

    [Inject]
    internal StunEffectFactory EffectsFactory { private get; set; }

    [Inject]
    internal CrackDecalPool CrackDecals { private get; set; }

    [Inject]
    internal AudioService MachineDataService { private get; set; }

    [Inject]
    internal ColliderSource TeamService { private get; set; }

    /// <summary>
    /// Every event handler looks nodes up by ID through this.
    /// </summary>
    public IEngineNodeDB nodesDB { private get; set; }

    /// <summary>
    /// Unregisters the network stun handler that the constructor added.
    /// </summary>
    public void OnFrameworkDestroyed()
    {
        _networkStunObserver.RemoveAction(new ObserverAction<NetworkStunnedMachineData>(OnNetworkStunnedMachine));
    }

    /// <summary>
    /// Only these three node types are passed to Add and Remove.
    /// </summary>
    public Type[] AcceptedNodes()
    {
        return new Type[] { typeof(EmpDeviceNode), typeof(LocalPlayerNode), typeof(StunnableMachineNode) };
    }

    /// <summary>
    /// Each node kind is handled differently. EMP devices get event subscriptions and effect
    /// preallocation, the local player node is stored, and stunnable machines get three handlers on
    /// their machineStunned event.
    /// </summary>
    public void Add(INode obj)
    {
        if (obj is EmpDeviceNode)
        {
            EmpDeviceNode empNode = obj as EmpDeviceNode;
            empNode.StunActivation.activateEmpStun.subscribers += OnEmpStunActivated;
            empNode.LocatorEffects.playGlowFloorEffect.subscribers += OnGlowFloorEffect;
            PreallocateEffects(empNode);
            _empDeviceNode = empNode;
        }
        else if (obj is LocalPlayerNode)
        {
            _localPlayerNode = obj as LocalPlayerNode;
        }
        else if (obj is StunnableMachineNode)
        {
            StunnableMachineNode machineNode = obj as StunnableMachineNode;
            machineNode.stunComponent.machineStunned.subscribers += OnMachineStunned;
            // OnMachineStunned and OnMachineRecovered share the same event, so the component's
            // stunned flag decides which one acts.
            machineNode.stunComponent.machineStunned.subscribers += OnMachineRecovered;
            machineNode.stunComponent.machineStunned.subscribers += OnLocalMachineStunned;
        }
    }

    /// <summary>
    /// Undoes the subscriptions made in Add, so removed nodes stop calling into this engine.
    /// </summary>
    public void Remove(INode obj)
    {
        if (obj is EmpDeviceNode)
        {
            EmpDeviceNode empNode = obj as EmpDeviceNode;
            empNode.StunActivation.activateEmpStun.subscribers -= OnEmpStunActivated;
            empNode.LocatorEffects.playGlowFloorEffect.subscribers -= OnGlowFloorEffect;
        }
        else if (obj is LocalPlayerNode)
        {
            _localPlayerNode = null;
        }
        else if (obj is StunnableMachineNode)
        {
            StunnableMachineNode machineNode = obj as StunnableMachineNode;
            machineNode.stunComponent.machineStunned.subscribers -= OnMachineStunned;
            machineNode.stunComponent.machineStunned.subscribers -= OnMachineRecovered;
            machineNode.stunComponent.machineStunned.subscribers -= OnLocalMachineStunned;
        }
    }

    /// <summary>
    /// Creates one instance of each ally and enemy effect up front, so the first stun does not have
    /// to build effects.
    /// </summary>
    private void PreallocateEffects(EmpDeviceNode empNode)
    {
        IEmpLocatorEffectsComponent effects = empNode.LocatorEffects;

        GameObject stunMainAlly = effects.stunMainEffectAllyPrefab;
        GameObject stunMainEnemy = effects.stunMainEffectEnemyPrefab;
        GameObject machineStunAlly = effects.machineStunEffectAllyPrefab;
        GameObject machineStunEnemy = effects.machineStunEffectEnemyPrefab;
        GameObject machineRecoverAlly = effects.machineRecoverEffectAllyPrefab;
        GameObject machineRecoverEnemy = effects.machineRecoverEffectEnemyPrefab;
        GameObject crackDecalAlly = effects.crackDecalAllyPrefab;
        GameObject crackDecalEnemy = effects.crackDecalEnemyPrefab;
        GameObject glowFloorAlly = effects.glowFloorEffectAllyPrefab;
        GameObject glowFloorEnemy = effects.glowFloorEffectEnemyPrefab;

        // Assigned here so the pool calls below and the later handlers share one delegate.
        _onBuildEffect = BuildEffect;

        // Main stun effects and crack decals go through their own factory and pool, with one
        // instance each.
        EffectsFactory.Preallocate(stunMainAlly, 1);
        EffectsFactory.Preallocate(stunMainEnemy, 1);
        CrackDecals.Preallocate(crackDecalAlly, 1);
        CrackDecals.Preallocate(crackDecalEnemy, 1);

        // Each Preallocate may call BuildEffect, which builds whatever _prefabToBuild holds at
        // that moment. That is why _prefabToBuild is set to the matching prefab before every call.
        _prefabToBuild = machineStunAlly;
        Pool.Preallocate(machineStunAlly.name, 1, _onBuildEffect);
        _prefabToBuild = machineStunEnemy;
        Pool.Preallocate(machineStunEnemy.name, 1, _onBuildEffect);
        _prefabToBuild = machineRecoverAlly;
        Pool.Preallocate(machineRecoverAlly.name, 1, _onBuildEffect);
        _prefabToBuild = machineRecoverEnemy;
        Pool.Preallocate(machineRecoverEnemy.name, 1, _onBuildEffect);
        _prefabToBuild = glowFloorAlly;
        Pool.Preallocate(glowFloorAlly.name, 1, _onBuildEffect);
        _prefabToBuild = glowFloorEnemy;
        Pool.Preallocate(glowFloorEnemy.name, 1, _onBuildEffect);
    }

    /// <summary>
    /// Spawns the main stun effect and a crack decal at the locator's position and scale for the
    /// stun's duration, using ally or enemy prefabs according to the locator owner's team. An
    /// unknown locator ID does nothing.
    /// </summary>
    private void OnEmpStunActivated(IEmpStunActivationComponent sender, int locatorId)
    {
        EmpDeviceNode empNode;
        if (nodesDB.QueryNode<EmpDeviceNode>(locatorId, out empNode))
        {
            GameObject crackDecal;
            IEmpLocatorEffectsComponent effects = empNode.LocatorEffects;
            if (empNode.LocatorOwner.isOnMyTeam)
            {
                _prefabToBuild = effects.stunMainEffectAllyPrefab;
                crackDecal = effects.crackDecalAllyPrefab;
            }
            else
            {
                _prefabToBuild = effects.stunMainEffectEnemyPrefab;
                crackDecal = effects.crackDecalEnemyPrefab;
            }

            Vector3 position = empNode.LocatorTransform.empLocatorTransform.position;
            Vector3 scale = empNode.LocatorTransform.empLocatorTransform.localScale;
            float duration = empNode.StunDuration.stunDuration;

            EffectsFactory.Spawn(_prefabToBuild, position, duration, scale);
            CrackDecals.Spawn(crackDecal, position, scale, duration);
        }
    }

    /// <summary>
    /// Takes a glow floor instance from the pool, placed at the event's position but scaled like
    /// the locator.
    /// </summary>
    private void OnGlowFloorEffect(IEmpLocatorEffectsComponent sender, GlowFloorEffectData data)
    {
        int locatorId = data.locatorId;
        Vector3 position = data.position;

        EmpDeviceNode empNode;
        if (nodesDB.QueryNode<EmpDeviceNode>(locatorId, out empNode))
        {
            IEmpLocatorEffectsComponent effects = empNode.LocatorEffects;
            if (empNode.LocatorOwner.isOnMyTeam)
            {
                _prefabToBuild = effects.glowFloorEffectAllyPrefab;
            }
            else
            {
                _prefabToBuild = effects.glowFloorEffectEnemyPrefab;
            }

            // Pool entries are keyed by prefab name, which matches the names used in
            // PreallocateEffects. _prefabToBuild is set first in case the pool must build a new
            // instance.
            GameObject effect = Pool.Use(_prefabToBuild.name, _onBuildEffect);
            effect.transform.position = position;
            effect.transform.localScale = empNode.LocatorTransform.empLocatorTransform.localScale;
            effect.SetActive(true);
        }
    }

    /// <summary>
    /// Acts only while the machine is stunned and when both the stunning locator and the machine
    /// are known. The machine's team is found through its player ID.
    /// </summary>
    private void OnMachineStunned(IMachineStunComponent stunComponent, int machineId)
    {
        EmpDeviceNode empNode;
        StunnableMachineNode machineNode;
        if (stunComponent.stunned
            && nodesDB.QueryNode<EmpDeviceNode>(stunComponent.stunningEmpLocator, out empNode)
            && nodesDB.QueryNode<StunnableMachineNode>(machineId, out machineNode))
        {
            int playerId = MachineDataService.GetPlayerId(TargetType.Player, machineId);
            bool isOnMyTeam = TeamService.IsOnMyTeam(TargetType.Player, playerId);
            if (isOnMyTeam)
            {
                _prefabToBuild = empNode.LocatorEffects.machineStunEffectAllyPrefab;
            }
            else
            {
                _prefabToBuild = empNode.LocatorEffects.machineStunEffectEnemyPrefab;
            }

            GameObject effect = Pool.Use(_prefabToBuild.name, _onBuildEffect);
            // Parenting the effect to the machine's rigidbody keeps it following the machine,
            // placed at the centre of mass in local space.
            effect.transform.parent = machineNode.rigidbodyComponent.GetRigidbody().transform;
            effect.transform.localPosition = machineNode.rigidbodyComponent.GetRigidbody().centerOfMass;
            effect.SetActive(true);
        }
    }

    /// <summary>
    /// Mirrors OnMachineStunned for the case where the stunned flag is false, and uses the recover
    /// prefabs.
    /// </summary>
    private void OnMachineRecovered(IMachineStunComponent stunComponent, int machineId)
    {
        EmpDeviceNode empNode;
        StunnableMachineNode machineNode;
        if (!stunComponent.stunned
            && nodesDB.QueryNode<EmpDeviceNode>(stunComponent.stunningEmpLocator, out empNode)
            && nodesDB.QueryNode<StunnableMachineNode>(machineId, out machineNode))
        {
            int playerId = MachineDataService.GetPlayerId(TargetType.Player, machineId);
            bool isOnMyTeam = TeamService.IsOnMyTeam(TargetType.Player, playerId);
            if (isOnMyTeam)
            {
                _prefabToBuild = empNode.LocatorEffects.machineRecoverEffectAllyPrefab;
            }
            else
            {
                _prefabToBuild = empNode.LocatorEffects.machineRecoverEffectEnemyPrefab;
            }

            GameObject effect = Pool.Use(_prefabToBuild.name, _onBuildEffect);
            effect.transform.parent = machineNode.rigidbodyComponent.GetRigidbody().transform;
            effect.transform.localPosition = machineNode.rigidbodyComponent.GetRigidbody().centerOfMass;
            effect.SetActive(true);
        }
    }

    /// <summary>
    /// Network messages carry only a machine ID and a stun state, so prefabs come from the stored
    /// _empDeviceNode. The machine is looked up as MachineNode2 rather than as
    /// StunnableMachineNode.
    /// </summary>
    private void OnNetworkStunnedMachine(ref NetworkStunnedMachineData data)
    {
        MachineNode2 machineNode;
        if (nodesDB.QueryNode<MachineNode2>(data.machineId, out machineNode))
        {
            EmpDeviceNode empNode = _empDeviceNode;
            int playerId = MachineDataService.GetPlayerId(TargetType.Player, data.machineId);
            bool isOnMyTeam = TeamService.IsOnMyTeam(TargetType.Player, playerId);

            // A machine that is not stunned gets a recover prefab and a stunned one gets a stun
            // prefab, each chosen by team.
            if (!data.isStunned)
            {
                if (isOnMyTeam)
                {
                    _prefabToBuild = empNode.LocatorEffects.machineRecoverEffectAllyPrefab;
                }
                else
                {
                    _prefabToBuild = empNode.LocatorEffects.machineRecoverEffectEnemyPrefab;
                }
            }
            else if (isOnMyTeam)
            {
                _prefabToBuild = empNode.LocatorEffects.machineStunEffectAllyPrefab;
            }
            else
            {
                _prefabToBuild = empNode.LocatorEffects.machineStunEffectEnemyPrefab;
            }

            GameObject effect = Pool.Use(_prefabToBuild.name, _onBuildEffect);
            effect.transform.parent = machineNode.rigidbodyComponent.GetRigidbody().transform;
            effect.transform.localPosition = machineNode.rigidbodyComponent.GetRigidbody().centerOfMass;
            effect.SetActive(true);
        }
    }

    /// <summary>
    /// Turns camera stun scripts and sound on or off to match the stun state, for machines owned by
    /// the local player. This is skipped at the three quality level names compared below.
    /// </summary>
    private void OnLocalMachineStunned(IMachineStunComponent stunComponent, int machineId)
    {
        StunnableMachineNode machineNode;
        if (nodesDB.QueryNode<StunnableMachineNode>(machineId, out machineNode)
            && machineNode.ownerComponent.ownedByMe
            && _qualityLevelName != StringLookup.Get(-1237802106)
            && _qualityLevelName != StringLookup.Get(-1237802060)
            && _qualityLevelName != StringLookup.Get(-1237802049))
        {
            // Relies on _localPlayerNode, which Add sets when the local player node arrives.
            _localPlayerNode.cameraStunComponent.enableEffectsScripts = stunComponent.stunned;
            _localPlayerNode.cameraStunComponent.cameraStunSoundObject.SetActive(stunComponent.stunned);
        }
    }

    /// <summary>
    /// The pool's build callback. It reads _prefabToBuild at call time, so the result depends on
    /// the most recent assignment.
    /// </summary>
    private GameObject BuildEffect()
    {
        return Pool.AddRecycleOnDisableForParticles(_prefabToBuild, true, true);
    }
}
