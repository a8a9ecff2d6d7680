using Svelto.ECS;
using UnityEngine;

// On an aeroflak cube: its entity is built from the cube's components.
internal sealed class AeroflakEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
{
	public EntityDescriptor BuildDescriptorType(object[] extraImplementors) { return new AeroflakEntityDescriptor(gameObject.GetComponents<MonoBehaviour>()); }
}

internal sealed class AeroflakEntityDescriptor : EntityDescriptor
{
	public AeroflakEntityDescriptor(object[] implementors) : base(new INodeBuilder[] { new NodeBuilder<AeroflakNode>() }, implementors) { }
}
