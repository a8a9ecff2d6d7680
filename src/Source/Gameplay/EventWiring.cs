/*
 * Connects change notifications from a node registry, machine loading and cell movement to the
 * services that track a machine's extent, its cubes by type, its cube category counts and a
 * placement log. The file also holds small data holders, an item-category engine, a command and a
 * command factory. EventWiring and ItemCategoryEngine subscribe once injection has finished and
 * unsubscribe when the framework is destroyed. ItemCategoryEngine writes a selected item category
 * straight onto an agent's node, or keeps it by agent ID until that node is added.
 */
using System;
using System.Collections.Generic;
using Simulation.SinglePlayer;
using Svelto.Command;
using Svelto.Context;
using Svelto.ECS;
using Svelto.IoC;
using UnityEngine;

sealed class EventWiring : IWaitForFrameworkDestruction, IDependenciesInjectedListener
{
    /// <summary>
    /// Subscribing here rather than in a constructor matters because the injected properties are
    /// only set once injection has finished. Every listener added here is removed again in
    /// OnFrameworkDestroyed.
    /// </summary>
    void IDependenciesInjectedListener.OnDependenciesInjected ()
    {
        Registry.AddEntryRemovedListener(OnEntryRemoved);
        Registry.AddEntryAddedListener(OnEntryAdded);
        MachineLoads.AddLoadedListener(OnMachineLoaded);
        Cells.AddMovedListener(OnCellsMoved);
    }

    [Inject]
    internal NodeRepository Registry { private get; set; }

    [Inject]
    internal CubeCategoryCounts CategoryCounts { private get; set; }

    [Inject]
    internal MachineExtent Extent { private get; set; }

    [Inject]
    internal CubesByType CubesByType { private get; set; }

    [Inject]
    internal MachineLoadEvents MachineLoads { private get; set; }

    [Inject]
    internal PieceGroupMover Cells { private get; set; }

    [Inject]
    internal CubePlacementLog PlacementLog { private get; set; }

    /// <summary>
    /// A group move changes many positions at once, so category counts and extent are rebuilt in
    /// full instead of being updated cube by cube.
    /// </summary>
    void OnCellsMoved(Int3 position)
    {
        CategoryCounts.Recount();
        Extent.UpdateExtent();
    }

    /// <summary>
    /// Removes exactly the four listeners added in OnDependenciesInjected, so none of the services
    /// calls back into this object after shutdown.
    /// </summary>
    public void OnFrameworkDestroyed ()
    {
        Registry.RemoveEntryRemovedListener(OnEntryRemoved);
        Registry.RemoveEntryAddedListener(OnEntryAdded);
        MachineLoads.RemoveLoadedListener(OnMachineLoaded);
        Cells.RemoveMovedListener(OnCellsMoved);
    }

    /// <summary>
    /// A loaded machine replaces the whole cube set, so this handler does the same full recount as
    /// OnCellsMoved and ignores the slot ID.
    /// </summary>
    void OnMachineLoaded(uint slotId)
    {
        CategoryCounts.Recount();
        Extent.UpdateExtent();
    }

    /// <summary>
    /// Each added entry is applied incrementally to the extent, the type index and the category
    /// counts, and is then written to the placement log.
    /// </summary>
    void OnEntryAdded(ChunkDamageEntry entry)
    {
        Extent.AddCube(entry);
        CubesByType.AddCube(entry);
        CategoryCounts.AddCube(entry);
        PlacementLog.LogPlaced(entry);
    }

    /// <summary>
    /// Undoes the incremental updates made in OnEntryAdded. Removals are not written to the
    /// placement log.
    /// </summary>
    void OnEntryRemoved(ChunkDamageEntry entry)
    {
        Extent.RemoveCube(entry);
        CategoryCounts.RemoveCube(entry);
        CubesByType.RemoveCube(entry);
    }
}

/// <summary>
/// Immutable bundle of values with a timestamp. Every field is readonly and is set only in the
/// constructor.
/// </summary>
sealed class TimedSample
{
    public readonly float    Amount;
    public readonly uint     Level;
    public readonly float    Rate;
    public readonly float    Threshold;
    public readonly uint     Count;
    public readonly DateTime Timestamp;

    public TimedSample(float amount, uint level, float rate, float threshold, uint count, DateTime timestamp)
    {
        Amount    = amount;
        Level     = level;
        Rate      = rate;
        Threshold = threshold;
        Count     = count;
        Timestamp = timestamp;
    }
}

class ThresholdSettings
{
    public float Threshold = -1f;
}

/// <summary>
/// Copies the item category chosen through the selection service onto an agent's equipped weapon
/// component. If the agent's node is not in the database yet, the category waits in
/// _pendingCategories until Add sees that node.
/// </summary>
sealed class ItemCategoryEngine : IWaitForFrameworkDestruction, IEngine, INodesEngine, IQueryableNodeEngine, IDependenciesInjectedListener, INodeEngine<INode>
{
    IEngineNodeDB                  _nodesDB;
    /// <summary>
    /// Keyed by agent ID. A later selection for the same ID overwrites the earlier one, and an
    /// entry is dropped only when the matching node is removed.
    /// </summary>
    Dictionary<int, ItemCategory>  _pendingCategories = new Dictionary<int, ItemCategory>();

    [Inject]
    internal ItemSelectionService ItemSelection { private get; set; }

    public IEngineNodeDB nodesDB
    {
        set { _nodesDB = value; }
    }

    public IEngineNodeDB GetNodesDatabase()
    {
        return _nodesDB;
    }

    public Type[] AcceptedNodes()
    {
        return new Type[] { typeof(AIAgentDataComponentsNode) };
    }

    /// <summary>
    /// Applies a waiting category when the node arrives. The entry stays in the map after this,
    /// until Remove is called for the same ID.
    /// </summary>
    public void Add(INode node)
    {
        if (node is AIAgentDataComponentsNode)
        {
            AIAgentDataComponentsNode agentNode = node as AIAgentDataComponentsNode;
            if (_pendingCategories.ContainsKey(agentNode.ID))
            {
                agentNode.aiEquippedWeaponComponent.itemCategory = _pendingCategories[agentNode.ID];
            }
        }
    }

    /// <summary>
    /// Dictionary.Remove returns false without throwing when the ID has no pending entry, so
    /// removing nodes that never had a selection is harmless.
    /// </summary>
    public void Remove(INode node)
    {
        if (node is AIAgentDataComponentsNode)
        {
            AIAgentDataComponentsNode agentNode = node as AIAgentDataComponentsNode;
            _pendingCategories.Remove(agentNode.ID);
        }
    }

    public void OnDependenciesInjected()
    {
        ItemSelection.AddSelectionListener(OnItemSelected);
    }

    public void OnFrameworkDestroyed()
    {
        ItemSelection.RemoveSelectionListener(OnItemSelected);
    }

    /// <summary>
    /// Example: a selection for ID 7 that arrives before agent 7's node exists is stored as
    /// pending. When that node is later added, Add copies the stored category onto it.
    /// </summary>
    void OnItemSelected(int id, ItemDescriptor descriptor)
    {
        AIAgentDataComponentsNode agentNode;
        if (GetNodesDatabase().QueryNode<AIAgentDataComponentsNode>(id, out agentNode))
        {
            agentNode.aiEquippedWeaponComponent.itemCategory = descriptor.itemCategory;
        }
        else
        {
            _pendingCategories[id] = descriptor.itemCategory;
        }
    }
}

sealed class AgentComponentsNode : NodeWithID
{
    public IMotorState         Motor;
    public IHealthStatus       HealthStatus;
    public AmmoPart            Weapon;
    public ConfigData          Inventory;
    public IWeaponFireLocators                 Animation;
    public IAgentPerceptionComponent                 Perception;
    public IAgentAmmunitionComponent                 Ammunition;
    public IAgentVisionComponent                  Vision;
    public OwnerPart           Physics;
    public IAgentFactionComponent                 Faction;
    public IAgentTargetingComponent                 Targeting;
    public IPrefabInfoExtended Stats;
    public IAgentNavigationComponent                  Navigation;
    public IAgentEquipmentComponent                  Equipment;
    public IMessageDispatchers Sound;
    public IFloatHolder        Effects;
    public IAgentAimComponent                 Aim;
    public MapModel            Loadout;
}

/// <summary>
/// The setters are private and are called only from the constructor, so a spawn point cannot change
/// after it is created.
/// </summary>
sealed class SpawnPoint
{
    int        _id;
    Vector3    _position;
    Quaternion _rotation;

    public SpawnPoint(int id, Vector3 position, Quaternion rotation)
    {
        SetPosition(position);
        SetRotation(rotation);
        SetId(id);
    }

    public int GetId()
    {
        return _id;
    }

    void SetId(int id)
    {
        _id = id;
    }

    public Vector3 GetPosition()
    {
        return _position;
    }

    void SetPosition(Vector3 position)
    {
        _position = position;
    }

    public Quaternion GetRotation()
    {
        return _rotation;
    }

    void SetRotation(Quaternion rotation)
    {
        _rotation = rotation;
    }
}

/// <summary>
/// Inject stores the activation data and returns the same instance so the caller can run Execute on
/// it directly. Only the player ID is passed on to the dispatcher.
/// </summary>
sealed class ActivateItemCommand : ICommand, IInjectableCommand<ItemActivation>
{
    ItemActivation _dependency;

    [Inject]
    public ItemActivationDispatcher Dispatcher { private get; set; }

    public void Execute()
    {
        Dispatcher.Dispatch(_dependency.playerId);
    }

    public ICommand Inject(ItemActivation dependency)
    {
        _dependency = dependency;
        return this;
    }
}

/// <summary>
/// List is a reference type, so copies of this struct share one Indices list, and changes made
/// through any copy are seen by all of them.
/// </summary>
struct CubeBatch
{
    internal int        Index;
    internal CrateCubeSlots         Source;
    internal List<uint> Indices;

    public CubeBatch(CrateCubeSlots source, int index, List<uint> indices)
    {
        this.Index   = index;
        this.Source  = source;
        this.Indices = indices;
    }
}

/// <summary>
/// Each call asks the injected command builder for an AwardClockCyclesCommand, so the builder must
/// be injected before first use.
/// </summary>
sealed class ModelFactory : IClockCycleAwardCommandFactory
{
    [Inject]
    public ICommandBuilder Builder { get; set; }

    public AwardClockCyclesCommand CreateAwardCommand()
    {
        return Builder.Build<AwardClockCyclesCommand>();
    }
}
