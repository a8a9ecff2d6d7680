using System.Collections.Generic;
using Svelto.ECS;
using UnityEngine;

// On a weapon cube: its entity is built from the cube's components and what the hardware entity builder adds (a chaingun's
// machine data).
internal sealed class GameEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
{
	public EntityDescriptor BuildDescriptorType(object[] extraImplementors)
	{
		List<object> implementors = new List<object>(gameObject.GetComponents<MonoBehaviour>());
		// Null extra implementors count as none. The cube's own components come first in the list.
		implementors.AddRange(extraImplementors ?? new object[0]);
		return new GameEntityDescriptor(implementors.ToArray());
	}
}
