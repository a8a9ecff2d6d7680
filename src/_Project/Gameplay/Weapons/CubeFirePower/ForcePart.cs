using Svelto.ECS;
using Svelto.ECS.Legacy;
using UnityEngine;

// A movement part that applies force (a thruster or a lift part): its force level and lift audio level, whether it is active,
// applying force or disabled, and the dispatcher that tells of its status changing. Its entity is built from its cube's
// components, the machine it belongs to told by its movement part owner.
internal sealed class ForcePart : MonoBehaviour, ads, IForceActiveComponent, IForceAppliedComponent, ILevelComponent, ILiftAudioLevelComponent, IEntityDescriptorHolder
{
	public int forceLevel;
	public bool active;
	public bool disabled;
	private Dispatcher<ads, int> _status;

	public bool forceApplied { get; set; }
	public int audioLevel { get; set; }
	public int level { get { return forceLevel; } }

	private void Awake()
	{
		_status = new Dispatcher<ads, int>(this);
	}

	public Dispatcher<ads, int> __ndeef33de057c09cfa13daba1() { return _status; }

	public bool __n10fcd162071b8013c58a92fb() { return disabled; }

	public bool __n349c62a531982f737ac567df() { return active; }

	public EntityDescriptor BuildDescriptorType(object[] extraImplementors) { return new ForcePartEntityDescriptor(gameObject.GetComponents<MonoBehaviour>()); }
}

internal sealed class ForcePartEntityDescriptor : EntityDescriptor
{
	public ForcePartEntityDescriptor(object[] implementors) : base(new INodeBuilder[] { new NodeBuilder<ForceNode>(), new NodeBuilder<bjy>() }, implementors) { }
}
