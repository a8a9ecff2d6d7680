using Svelto.ECS;
using UnityEngine;

// The local player's power (the resource items use up), as the HUD shows it.
internal sealed class PowerBar : MonoBehaviour, IEntityDescriptorHolder
{
	public float power;

	public float GetPower()
	{
		return power;
	}

	/// <summary>
	/// The bar is the only implementor of an entity whose one node is ItemSelectionNode.
	/// extraImplementors are not used.
	/// </summary>
	public EntityDescriptor BuildDescriptorType(object[] extraImplementors) { return new PowerBarEntityDescriptor(new object[] { this }); }
}

internal sealed class PowerBarEntityDescriptor : EntityDescriptor
{
	public PowerBarEntityDescriptor(object[] implementors) : base(new INodeBuilder[] { new NodeBuilder<ItemSelectionNode>() }, implementors) { }
}
