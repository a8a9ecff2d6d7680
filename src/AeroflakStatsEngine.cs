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
        WeaponStatsData stats = xzf[EntityDescriptorFactory.ajeu(aeroflakNode.alve.itemDescriptor)];
        ApplyStats(aeroflakNode, stats);
    }

    void ApplyStats(AeroflakNode node, WeaponStatsData stats)
    {
        WeaponView view = node.alvf;
        WeaponBody body = node.alvg;
        ApplyAeroflakStats(view, body, stats);
    }

    void ApplyAeroflakStats(WeaponView view, WeaponBody body, WeaponStatsData stats)
    {
        view.__n74c6dd18abf1a3ae2eafde0f(stats.aeroflakProximityDamage);
        view.__n4dbd776ef55bf424f7f849b2(stats.aeroflakDamageRadius);
        view.__nb2f952723ad8987d007f6787(stats.aeroflakExplosionRadius);
        view.__nbec8e918246e65334ffec2d5(stats.aeroflakGroundClearance);
        body.buffMaxStacks = stats.aeroflakBuffMaxStacks;
        body.buffDamagePerStack = stats.aeroflakBuffDamagePerStack;
        body.buffStackExpireTime = stats.aeroflakBuffTimeToExpire;
    }

    public void Remove(INode node)
    {
    }
}
