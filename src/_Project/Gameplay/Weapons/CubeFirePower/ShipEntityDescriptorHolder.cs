using Svelto.ECS;
using UnityEngine;

// On a shield cube: its entity is built from the cube's components.
internal sealed class ShipEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
{
	public EntityDescriptor BuildDescriptorType(object[] extraImplementors) { return new ShipEntityDescriptor(gameObject.GetComponents<MonoBehaviour>()); }
}
