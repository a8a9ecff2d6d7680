/*
 * Describes a player entity built from one player node and any number of implementors.
 */
using Svelto.ECS;

internal sealed class PlayerEntityDescriptor2 : EntityDescriptor
{
	private static readonly INodeBuilder[] nodesToBuild = new INodeBuilder[1]
	{
		new NodeBuilder<PlayerNode>()
	};

	public PlayerEntityDescriptor2(params object[] implementors)
		: base(nodesToBuild, implementors)
	{
	}
}
