/*
 * Describes the full entity: ten node builders, from modules and ammo to health and loadout. They
 * live in one static array that every instance shares and fills from its own implementors.
 */
using Svelto.ECS;

internal sealed class FullEntityDescriptor : EntityDescriptor
{
	private static readonly INodeBuilder[] nodesToBuild = new INodeBuilder[10]
	{
		new NodeBuilder<ModuleNode2>(),
		new NodeBuilder<AmmoNode>(),
		new NodeBuilder<MoveNode>(),
		new NodeBuilder<AimNode>(),
		new NodeBuilder<ItemSlotNode>(),
		new NodeBuilder<ItemNode>(),
		new NodeBuilder<ItemStateNode>(),
		new NodeBuilder<VehicleNode2>(),
		new NodeBuilder<HealthNode2>(),
		new NodeBuilder<LoadoutNode>()
	};

	public FullEntityDescriptor(object[] implementors)
		: base(nodesToBuild, implementors)
	{
	}
}
