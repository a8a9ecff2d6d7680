using Svelto.ECS;
using Svelto.ECS.Legacy;
using UnityEngine;

// A movement part that applies force (a thruster or a lift part): its force level and lift audio level, whether it is active,
// applying force or disabled, and the dispatcher that tells of its status changing. Its entity is built from its cube's
// components, the machine it belongs to told by its movement part owner.
internal sealed class ForcePart : MonoBehaviour, IPartStatus, IForceActiveComponent, IForceAppliedComponent, ILevelComponent, ILiftAudioLevelComponent, IEntityDescriptorHolder
{
	/// <summary>
	/// Used by FriendNodeAudioEngine as level - 1 into six sound slots, so it must be 1 to 6.
	/// </summary>
	public int forceLevel;
	public bool active;
	public bool disabled;
	private Dispatcher<IPartStatus, int> _status;

	public bool forceApplied { get; set; }
	public int audioLevel { get; set; }
	public int level { get { return forceLevel; } }

	private void Awake()
	{
		// Created in Awake, so GetStatusDispatcher returns null until Awake has run.
		_status = new Dispatcher<IPartStatus, int>(this);
	}

	public Dispatcher<IPartStatus, int> GetStatusDispatcher() { return _status; }

	public bool IsDisabled() { return disabled; }

	public bool IsActive() { return active; }

	/// <summary>
	/// Every MonoBehaviour on this GameObject is passed as an implementor of the entity's nodes.
	/// </summary>
	public EntityDescriptor BuildDescriptorType(object[] extraImplementors) { return new ForcePartEntityDescriptor(gameObject.GetComponents<MonoBehaviour>()); }
}

internal sealed class ForcePartEntityDescriptor : EntityDescriptor
{
	/// <summary>
	/// Each entity gets both a ForceNode and a LiftPartAudioNode.
	/// </summary>
	public ForcePartEntityDescriptor(object[] implementors) : base(new INodeBuilder[] { new NodeBuilder<ForceNode>(), new NodeBuilder<LiftPartAudioNode>() }, implementors) { }
}
