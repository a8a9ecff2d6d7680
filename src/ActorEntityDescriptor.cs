/*
 * Describes an entity that is built from one projectile node, filled from the given implementors.
 */
using Svelto.ECS;

internal sealed class ActorEntityDescriptor : EntityDescriptor
{
	private static readonly INodeBuilder[] nodesToBuild = new INodeBuilder[1]
	{
		new NodeBuilder<ProjectileNode2>()
	};

	public ActorEntityDescriptor(object[] implementors)
		: base(nodesToBuild, implementors)
	{
	}
}
