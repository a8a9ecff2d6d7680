/*
 * Entity descriptor listing the node types built for one player entity. The constructor passes the
 * caller's implementors, together with the shared builder array, to the EntityDescriptor base.
 */
using Svelto.ECS;

sealed class PlayerEntityDescriptor3 : EntityDescriptor
{
    /// <summary>
    /// Static, and filled once in the static constructor, so every instance shares the same twenty
    /// builders.
    /// </summary>
    static readonly INodeBuilder[] _nodesToBuild;

    public PlayerEntityDescriptor3(params object[] implementors) : base(_nodesToBuild, implementors)
	{}

    static PlayerEntityDescriptor3()
    {
        // The static constructor runs before the first instance is created, so the array is
        // already set when the instance constructor hands it to the base.
        _nodesToBuild = new INodeBuilder[]
            {
                new NodeBuilder<HealthNode2>(),
                new NodeBuilder<ShipNode>(),
                new NodeBuilder<PlayerNode2>(),
                new NodeBuilder<CameraNode>(),
                new NodeBuilder<HealthNode>(),
                new NodeBuilder<MovementNode>(),
                new NodeBuilder<PhysicsNode>(),
                new NodeBuilder<WeaponNode2>(),
                new NodeBuilder<ScoreNode>(),
                new NodeBuilder<ModuleNode>(),
                new NodeBuilder<CubeNode>(),
                new NodeBuilder<SpinNode>(),
                new NodeBuilder<InputNode>(),
                new NodeBuilder<AudioNode>(),
                new NodeBuilder<EffectNode>(),
                new NodeBuilder<ItemCooldownNode>(),
                new NodeBuilder<PlayerEntityNode>(),
                new NodeBuilder<ItemNode>(),
                new NodeBuilder<CooldownNode>(),
                new NodeBuilder<ProgressNode>()
            };
    }
}
