using Svelto.ECS;
using UnityEngine;

// On a weapon cube whose hits deal damage: its entity is built from the cube's components, with the node the weapon stats
// engine sets its damage on.
internal sealed class TurretEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
{
	/// <summary>
	/// Implementors are every MonoBehaviour on the cube; extraImplementors is not used.
	/// </summary>
	public EntityDescriptor BuildDescriptorType(object[] extraImplementors) { return new TurretEntityDescriptor(gameObject.GetComponents<MonoBehaviour>()); }
}

internal sealed class TurretEntityDescriptor : EntityDescriptor
{
	/// <summary>
	/// Builds a PlacementData2 node, which TurretTargetingEngine watches, and a PlayerNode2 node.
	/// </summary>
	public TurretEntityDescriptor(object[] implementors) : base(new INodeBuilder[] { new NodeBuilder<PlacementData2>(), new NodeBuilder<PlayerNode2>() }, implementors) { }
}
