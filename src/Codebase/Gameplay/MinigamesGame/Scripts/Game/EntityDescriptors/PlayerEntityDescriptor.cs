/*
 * Describes the player entity as nineteen node builders, combined in the base EntityDescriptor
 * with the implementors passed to each instance.
 */
using Svelto.ECS;

internal sealed class PlayerEntityDescriptor : EntityDescriptor
{
    /// <summary>
    /// Static, so every player descriptor shares one builder array; adding a node type here affects
    /// all of them.
    /// </summary>
    private static readonly INodeBuilder[] _nodeBuilders = {
        new NodeBuilder<HealthNode2>(),
        new NodeBuilder<PlayerNode2>(),
        new NodeBuilder<MovementNode>(),
        new NodeBuilder<ModuleNode>(),
        new NodeBuilder<PlayerStatusNode>(),
        new NodeBuilder<ScoreNode>(),
        new NodeBuilder<PhysicsNode>(),
        new NodeBuilder<WeaponNode2>(),
        new NodeBuilder<CubeNode>(),
        new NodeBuilder<HealthNode>(),
        new NodeBuilder<PlayerTargetNode>(),
        new NodeBuilder<InputNode>(),
        new NodeBuilder<AudioNode>(),
        new NodeBuilder<EffectNode>(),
        new NodeBuilder<ItemCooldownNode>(),
        new NodeBuilder<PlayerEntityNode>(),
        new NodeBuilder<ItemNode>(),
        new NodeBuilder<CooldownNode>(),
        new NodeBuilder<ProgressNode>()};

    public PlayerEntityDescriptor(object[] implementors) : base(_nodeBuilders, implementors)
    {
    }
}
