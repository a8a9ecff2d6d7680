/*
 * Pushes precomputed weapon stats onto each item slot node as it is added. The item ID from the
 * node's descriptor selects a WeaponStats entry, whose cooldown, mana cost and range are written
 * to the slot, the item and the inventory.
 */
using UnityEngine;
using System;
using Svelto.ECS;
using Robocraft.GUI;
using Mothership;

sealed class WeaponStatsEngine2 : BaseEngine, IEngine, INodesEngine, INodeEngine<INode> {
    public Type[] AcceptedNodes() {
        return new Type[] { typeof(ItemSlotNode) };
    }

    public void Add(INode newNode) {
        ItemSlotNode node = newNode as ItemSlotNode;
        int weaponType = EntityDescriptorFactory.GetItemId(node.Owner.itemDescriptor);
        WeaponStatsData weaponCalculatedStats = WeaponStats[weaponType];

        UpdateWeaponStats(node, weaponCalculatedStats);
    }

    /// <summary>
    /// Nothing is undone on removal; the values are set only when a node is added.
    /// </summary>
    public void Remove(INode node) {
    }

    void UpdateWeaponStats(ItemSlotNode node, WeaponStatsData weaponCalculatedStats){
        node.Slot.SetCooldown(weaponCalculatedStats.cooldownBetweenShots);
        node.Item.SetManaCost(weaponCalculatedStats.manaCost);
        node.Inventory.range = weaponCalculatedStats.moduleRange;
    }
}
