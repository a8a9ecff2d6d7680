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
        string weaponType = EntityDescriptorFactory.getWeaponTypeName(node.Owner.itemDescriptor);
        WeaponStatsData weaponCalculatedStats = CachedWeaponStats[weaponType];

        UpdateWeaponStats(node, weaponCalculatedStats);
    }

    public void Remove(INode node) {
    }

    void UpdateWeaponStats(ItemSlotNode node, WeaponStatsData weaponCalculatedStats){
        node.Slot.cooldownBetweenShots = weaponCalculatedStats.cooldownBetweenShots;
        node.Item.manaCost = weaponCalculatedStats.manaCost;
        node.Inventory.range = weaponCalculatedStats.moduleRange;
    }
}
