/*
 * Declares an entity descriptor type for the Svelto.ECS framework. Every instance hands the same
 * fixed list of fifteen node builders, together with whatever implementors the caller supplies, to
 * the EntityDescriptor base constructor.
 */
using Svelto.ECS;

sealed class GameEntityDescriptor2 : EntityDescriptor
{
    /// <summary>
    /// The array is static, so a single set of builder objects is shared by every instance. Because
    /// the field is readonly, the reference cannot be reassigned.
    /// </summary>
    static readonly INodeBuilder[] _Builders = {
                                                       new NodeBuilder<HealthNode2>(),
                                                       new NodeBuilder<PlayerProfileNode>(),
                                                       new NodeBuilder<VehicleNode>(),
                                                       new NodeBuilder<dfn>(),
                                                       new NodeBuilder<PhysicsNode>(),
                                                       new NodeBuilder<WeaponNode2>(),
                                                       new NodeBuilder<ScoreNode>(),
                                                       new NodeBuilder<ModuleNode>(),
                                                       new NodeBuilder<HealthNode>(),
                                                       new NodeBuilder<dga>(),
                                                       new NodeBuilder<InputNode>(),
                                                       new NodeBuilder<AudioNode>(),
                                                       new NodeBuilder<PlayerEntityNode>(),
                                                       new NodeBuilder<ItemNode>(),
                                                       new NodeBuilder<CooldownNode>()
                                               };

    /// <summary>
    /// The constructor passes the shared builders and the caller's implementors array straight to
    /// the base class and adds no logic of its own.
    /// </summary>
    public GameEntityDescriptor2(object[] implementors) : base(_Builders, implementors)
    {
    }
}
