/// <summary>
/// Describes an entity built from nineteen node types. The static builder array is shared by every
/// instance and is passed, with the caller's implementor objects, to the base descriptor, which
/// builds the listed nodes from those implementors.
/// </summary>
internal sealed class GameEntityDescriptor : Svelto.ECS.EntityDescriptor
{
	/// <summary>
	/// Static and readonly, so all descriptors share one array; the base receives the builders in
	/// the order listed here.
	/// </summary>
	private static readonly Svelto.ECS.INodeBuilder[] nodeBuilders = new Svelto.ECS.INodeBuilder[19]
	{
		new Svelto.ECS.NodeBuilder<HealthNode2>(),
		new Svelto.ECS.NodeBuilder<PlayerNode2>(),
		new Svelto.ECS.NodeBuilder<atd>(),
		new Svelto.ECS.NodeBuilder<MovementNode>(),
		new Svelto.ECS.NodeBuilder<duo>(),
		new Svelto.ECS.NodeBuilder<ModuleNode>(),
		new Svelto.ECS.NodeBuilder<cvl>(),
		new Svelto.ECS.NodeBuilder<ScoreNode>(),
		new Svelto.ECS.NodeBuilder<HealthNode>(),
		new Svelto.ECS.NodeBuilder<cbb>(),
		new Svelto.ECS.NodeBuilder<CubeNode>(),
		new Svelto.ECS.NodeBuilder<InputNode>(),
		new Svelto.ECS.NodeBuilder<AudioNode>(),
		new Svelto.ECS.NodeBuilder<EffectNode>(),
		new Svelto.ECS.NodeBuilder<ItemCooldownNode>(),
		new Svelto.ECS.NodeBuilder<PlayerEntityNode>(),
		new Svelto.ECS.NodeBuilder<ItemNode>(),
		new Svelto.ECS.NodeBuilder<CooldownNode>(),
		new Svelto.ECS.NodeBuilder<ProgressNode>()
	};

	public GameEntityDescriptor(object[] implementors)
		: base(nodeBuilders, implementors)
	{
	}
}
