using Svelto.ECS;
using UnityEngine;

// On a module cube: its entity is built from the cube's components.
internal sealed class FullEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
{
	/// <summary>
	/// extraImplementors is ignored; only this object's MonoBehaviours are used.
	/// </summary>
	public EntityDescriptor BuildDescriptorType(object[] extraImplementors) { return new FullEntityDescriptor(gameObject.GetComponents<MonoBehaviour>()); }
}
