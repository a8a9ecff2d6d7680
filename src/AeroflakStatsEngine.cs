/*
 * Copies aeroflak weapon stats onto each AeroflakNode as the engine receives it. Add finds the
 * stats record for the node's ammo item and writes the values to the node's view and body. Nothing
 * is recalculated afterwards, and removal leaves the values in place.
 */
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
        // The stats table is keyed by the item id taken from the ammo's item descriptor, so every
        // aeroflak sharing that ammo item gets the same values.
        ApplyStats(aeroflakNode, WeaponStats[EntityDescriptorFactory.GetItemId(aeroflakNode.ammo.itemDescriptor)]);
    }

    void ApplyStats(AeroflakNode node, WeaponStatsData stats)
    {
        ApplyAeroflakStats(node.view, node.body, stats);
    }

    /// <summary>
    /// The view receives the explosion and proximity settings through setters. The three
    /// buff-stacking values go straight into body fields.
    /// </summary>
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

    /// <summary>
    /// Removal undoes nothing; values written by Add stay on the view and body.
    /// </summary>
    public void Remove(INode node)
    {
    }
}
