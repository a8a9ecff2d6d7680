using System;
using Svelto.ECS;

sealed class AeroflakStatsEngine : BaseEngine, IEngine, INodesEngine, INodeEngine<INode>
{
    public AeroflakStatsEngine()
    {
    }

    public Type[] AcceptedNodes()
    {
        return new Type[] { typeof(AeroflakNode) };
    }

    public void Add(INode node)
    {
        var aeroflakNode = node as AeroflakNode;
        WeaponStatsData stats = WeaponStats[EntityDescriptorFactory.GetItemId(aeroflakNode.ammo.itemDescriptor)];
        ApplyStats(aeroflakNode, stats);
    }

    void ApplyStats(AeroflakNode node, WeaponStatsData stats)
    {
        WeaponView view = node.view;
        WeaponBody body = node.body;
        ApplyAeroflakStats(view, body, stats);
    }

    void ApplyAeroflakStats(WeaponView view, WeaponBody body, WeaponStatsData stats)
    {
        view.SetProximityDamage(stats.aeroflakProximityDamage);
        view.SetDamageRadius(stats.aeroflakDamageRadius);
        view.SetExplosionRadius(stats.aeroflakExplosionRadius);
        view.SetGroundClearance(stats.aeroflakGroundClearance);
        body.buffMaxStacks = stats.aeroflakBuffMaxStacks;
        body.buffDamagePerStack = stats.aeroflakBuffDamagePerStack;
        body.buffStackExpireTime = stats.aeroflakBuffTimeToExpire;
    }

    public void Remove(INode node)
    {
    }
}
