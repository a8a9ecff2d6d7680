using Svelto.ECS;

// An AI bot's entity: its controller and name.
internal sealed class ComponentBundle : EntityDescriptor
{
	private static readonly INodeBuilder[] nodeBuilders = { new NodeBuilder<AIBotNode>() };

	public ComponentBundle(object[] implementors) : base(nodeBuilders, implementors)
	{
	}
}

internal sealed class AIBotNode : NodeWithID
{
	public AIBotController controller;

	public AIBotNameComponent name;
}
