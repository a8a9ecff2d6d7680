/*
 * Keeps the crosshair's no-fire flag in step with the local player's selected item. After firing,
 * it blocks until the item's cooldown ends. Each tick, it blocks while the power bar holds less
 * than the item's mana cost. Cooldowns are keyed by an item id built from category and size, with
 * end times in real time. _blockedItems records power-starved items so that a cooldown expiring
 * does not lift a block still owed to low power, and the reverse. Subject actions are added in the
 * constructor and removed on framework destruction. nodesDB must be set before any tick or item
 * activation.
 */
using Svelto.Context;
using Svelto.ECS;
using Svelto.Ticker;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.DataStructures;
using System;
using System.Collections.Generic;
using Svelto.Observer;

sealed class ItemCooldownEngine : IWaitForFrameworkDestruction, INodesEngine, IQueryableNodeEngine, IDependenciesInjectedListener, ITickable
{
    readonly IntSubject _itemActivatedSubject;
    readonly ItemDescriptorSubject _itemDescriptorSubject;
    readonly EquippedItemSubject _equippedItemSubject;
    ItemDescriptor _selectedItem;
    int _localPlayerId;
    ItemSelectionNode _itemSelectionNode;
    IEngineNodeDB _nodesDB;
    /// <summary>
    /// Maps the item id from GetItemId to the realtimeSinceStartup value at which that item's
    /// cooldown ends.
    /// </summary>
    Dictionary<int, float> _cooldownEndTimes = new Dictionary<int, float>();
    HashSet<int> _blockedItems = new HashSet<int>();
    /// <summary>
    /// Expired keys are collected during the foreach in Tick and removed afterwards, because
    /// removing from a Dictionary while enumerating it throws InvalidOperationException.
    /// </summary>
    FasterList<int> _expiredItems = new FasterList<int>();

    public ItemCooldownEngine(IntSubject itemActivatedSubject, ItemDescriptorSubject itemDescriptorSubject, EquippedItemSubject equippedItemSubject)
    {
        _itemActivatedSubject = itemActivatedSubject;
        _itemActivatedSubject.AddAction(OnItemActivated);

        _itemDescriptorSubject = itemDescriptorSubject;
        _itemDescriptorSubject.AddAction(OnItemDescriptorActivated);

        _equippedItemSubject = equippedItemSubject;
        _equippedItemSubject.AddAction(OnEquippedItemChanged);
    }

    void IDependenciesInjectedListener.OnDependenciesInjected()
    {
        // Any new selection clears no-fire, even if that item still has a pending cooldown or
        // power block.
        ItemSelection.AddSelectionListener((int slot, ItemDescriptor item) =>
            {
                ItemDescriptor selected = (ItemDescriptor)item;

                _selectedItem = selected;
                Hud.SetNoFire(false);
            }
        );
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        _itemActivatedSubject.RemoveAction(OnItemActivated);
        _itemDescriptorSubject.RemoveAction(OnItemDescriptorActivated);
        _equippedItemSubject.RemoveAction(OnEquippedItemChanged);
    }

    public System.Type[] AcceptedNodes()
    {
        return new Type[]
            {
                typeof(CooldownNode),
                typeof(ItemSelectionNode)
            };
    }

    public void Add(INode node)
    {
        if (node is ItemSelectionNode)
        {
            _itemSelectionNode = node as ItemSelectionNode;
        }
        else if (node is CooldownNode)
        {
            CooldownNode cooldownNode = node as CooldownNode;
            // Only a local player's node sets the id. A later local node overwrites it, and
            // non-local nodes are ignored.
            if (cooldownNode.ownerComponent.IsLocalPlayer())
            {
                _localPlayerId = cooldownNode.ownerComponent.GetOwnerId();
            }
        }
    }

    public void Remove(INode node)
    {
        if (node is ItemSelectionNode)
        {
            _itemSelectionNode = null;
        }
    }

    [Inject] internal CrosshairState Hud { private get; set; }
    [Inject] internal ItemSelectionService ItemSelection { private get; set; }

    void OnEquippedItemChanged(ref ItemDescriptor item)
    {
        if (_selectedItem != null && item is ItemDescriptorImpl)
        {
            ItemDescriptor descriptor = (ItemDescriptor)item;

            // Re-equipping the selected item clears no-fire.
            if (_selectedItem.Equals(descriptor))
                Hud.SetNoFire(false);
        }
    }

    void OnItemDescriptorActivated(ref ItemDescriptor item)
    {
        if (_selectedItem != null && item is ItemDescriptorImpl)
        {
            ItemDescriptor descriptor = item as ItemDescriptor;

            // Activating the selected item's descriptor sets no-fire.
            if (_selectedItem.Equals(descriptor))
                Hud.SetNoFire(true);
        }
    }

    void OnItemActivated(ref int playerId)
    {
        if (playerId == _localPlayerId)
        {
            FasterReadOnlyListCast<INode, CooldownNode> nodes = GetNodesDB().QueryNodes<CooldownNode>();
            for (int i = 0; i < nodes.Count; i++)
            {
                CooldownNode node = nodes[i];
                if (node.ownerComponent.GetOwnerId() == playerId)
                {
                    // Cooldowns of 1 second or less never block. For example, a 2.5-second
                    // cooldown fired at time 100 stores an end time of 102.5.
                    if (node.itemComponent.itemDescriptor.Equals(_selectedItem) && node.cooldownComponent.GetCooldown() > 1f)
                    {
                        int itemKey = EntityDescriptorFactory.GetItemId(_selectedItem);
                        _cooldownEndTimes[itemKey] = UnityEngine.Time.realtimeSinceStartup + node.cooldownComponent.GetCooldown();
                        Hud.SetNoFire(true);
                        // Only the first matching node starts a cooldown.
                        break;
                    }
                }
            }
        }
    }

    public void Tick(float deltaTime)
    {
        if (_selectedItem == null)
            return;

        // Only expired entries whose category and size match the selected item are cleared. Others
        // stay until that item is selected again after its end time.
        if (_cooldownEndTimes.Count > 0)
        {
            foreach (KeyValuePair<int, float> entry in _cooldownEndTimes)
            {
                int category;
                int size;

                EntityDescriptorFactory.SplitItemId(entry.Key, out category, out size);
                if (UnityEngine.Time.realtimeSinceStartup >= entry.Value &&
                    _selectedItem.itemCategory == (ItemCategory)category &&
                    _selectedItem.itemSize == (ItemSize)size)
                {
                    // If the item is also power-blocked, no-fire stays on and only the cooldown
                    // entry goes.
                    if (!_blockedItems.Contains(entry.Key))
                    {
                        Hud.SetNoFire(false);
                    }

                    _expiredItems.Add(entry.Key);
                }
            }
            if (_expiredItems.Count > 0)
            {
                for (int i = 0; i < _expiredItems.Count; i++)
                {
                    _cooldownEndTimes.Remove(_expiredItems[i]);
                }
                _expiredItems.Clear();
            }
        }
        Svelto.DataStructures.FasterReadOnlyListCast<INode, CooldownNode> nodes = GetNodesDB().QueryNodes<CooldownNode>();
        for (int i = 0; i < nodes.Count; i++)
        {
            CooldownNode node = nodes[i];
            float required = node.manaCostComponent.GetManaCost();
            // The chaingun's cost is multiplied by Time.deltaTime. For example, cost 300 at 0.02
            // gives 6, which is below the 10 threshold, so no power check applies.
            if (_selectedItem.itemCategory == ItemCategory.Chaingun)
            {
                required *= UnityEngine.Time.deltaTime;
            }
            // Items whose final cost is below 10 are never power-blocked. _itemSelectionNode must
            // be present here, and Remove sets it to null.
            if (node.itemComponent.itemDescriptor.Equals(_selectedItem) &&
                required >= 10f)
            {
                int itemKey = EntityDescriptorFactory.GetItemId(_selectedItem);
                if (_itemSelectionNode.powerBar.GetPower() < required)
                {
                    if (!_blockedItems.Contains(itemKey))
                    {
                        Hud.SetNoFire(true);
                        _blockedItems.Add(itemKey);
                    }
                }
                else if (_itemSelectionNode.powerBar.GetPower() >= required)
                {
                    if (_blockedItems.Contains(itemKey))
                    {
                        // Lifting a power block leaves no-fire on while a cooldown for the same
                        // key is still pending.
                        if (!_cooldownEndTimes.ContainsKey(itemKey))
                        {
                            Hud.SetNoFire(false);
                        }
                        _blockedItems.Remove(itemKey);
                    }
                }
                // Only the first node matching the selected item is evaluated each tick.
                break;
            }
        }
    }

    IEngineNodeDB GetNodesDB()
    {
        return _nodesDB;
    }

    /// <summary>
    /// Set-only. The engine reads the DB back through GetNodesDB.
    /// </summary>
    public IEngineNodeDB nodesDB
    {
        set { _nodesDB = value; }
    }
}
