using Svelto.ECS;
using UnityEngine;

// On the local player's machine: the player, its team and the machine's rigidbody.
internal sealed class PlayerTarget : MonoBehaviour, IEntityDescriptorHolder
{
	public int playerId;

	public int teamId;

	public Rigidbody rigidBody
	{
		get { return GetComponent<Rigidbody>(); }
	}

	public EntityDescriptor BuildDescriptorType(object[] extraImplementors) { return new PlayerTargetEntityDescriptor(new object[] { this }); }
}

internal sealed class PlayerTargetEntityDescriptor : EntityDescriptor
{
	public PlayerTargetEntityDescriptor(object[] implementors) : base(new INodeBuilder[] { new NodeBuilder<PlayerTargetNode>() }, implementors) { }
}
