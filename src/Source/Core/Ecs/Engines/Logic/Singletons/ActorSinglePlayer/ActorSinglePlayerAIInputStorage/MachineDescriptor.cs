/*
 * Describes a Svelto.ECS entity built from seventeen node types, which are listed once in a static
 * array. The static constructor fills that array before the first instance exists, so every
 * MachineDescriptor passes the same builders to EntityDescriptor. Callers vary only the extra
 * implementors they hand to the constructor.
 */
using Svelto.ECS;

internal class MachineDescriptor : EntityDescriptor
{
    private static readonly INodeBuilder[] nodeBuilders;

    public MachineDescriptor(params object[] extraImplementors) : base(nodeBuilders, extraImplementors)
    {
    }

    /// <summary>
    /// Runs once per type, so the builder list is allocated a single time rather than per entity.
    /// </summary>
    static MachineDescriptor()
    {
        nodeBuilders = new INodeBuilder[]
        {
            new NodeBuilder<HealthNode2>(),
            new NodeBuilder<PlayerNode2>(),
            new NodeBuilder<MovementNode>(),
            new NodeBuilder<ModuleNode>(),
            new NodeBuilder<MachineStatusNode>(),
            new NodeBuilder<ScoreNode>(),
            new NodeBuilder<HealthNode>(),
            new NodeBuilder<MachineTargetNode>(),
            new NodeBuilder<CubeNode>(),
            new NodeBuilder<AudioNode>(),
            new NodeBuilder<EffectNode>(),
            new NodeBuilder<PlayerEntityNode>(),
            new NodeBuilder<ItemCooldownNode>(),
            new NodeBuilder<ItemNode>(),
            new NodeBuilder<InputNode>(),
            new NodeBuilder<CooldownNode>(),
            new NodeBuilder<ProgressNode>()
        };
    }
}
