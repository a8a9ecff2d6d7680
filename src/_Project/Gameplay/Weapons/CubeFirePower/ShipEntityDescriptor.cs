/*
 * Describes a ship entity built from health, drive, match, stats and weapon nodes. The five
 * builders are created once and shared by every instance. The constructor takes a plain array, so
 * callers must pass one explicitly.
 */
using Svelto.ECS;

internal sealed class ShipEntityDescriptor : EntityDescriptor
{
    private static readonly INodeBuilder[] nodeBuilders;

    public ShipEntityDescriptor(object[] implementors) : base(nodeBuilders, implementors)
    {
    }

    static ShipEntityDescriptor()
    {
        nodeBuilders = new INodeBuilder[]
        {
            new NodeBuilder<HealthNode2>(),
            new NodeBuilder<DriveNode>(),
            new NodeBuilder<MatchNode>(),
            new NodeBuilder<StatsNode>(),
            new NodeBuilder<WeaponNode3>()
        };
    }
}
