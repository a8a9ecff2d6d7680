using Simulation;
using Svelto.ECS;
using Svelto.ECS.Legacy;
using UnityEngine;

// A machine an EMP can stun: whether it is stunned and by which locator, its rigidbody, whether it is the local player's,
// and the dispatcher that tells of its stun changing.
internal sealed class StunnableMachine : MonoBehaviour, IMachineStunComponent, IRigidbodyHolder, IMachineOwnerComponent, IEntityDescriptorHolder
{
	private Rigidbody _rigidbody;

	public bool stunned { get; set; }
	public int stunningEmpLocator { get; set; }
	public bool ownedByMe { get; set; }
	public Dispatcher<IMachineStunComponent, int> machineStunned { get; private set; }

	private void Awake()
	{
		machineStunned = new Dispatcher<IMachineStunComponent, int>(this);
		_rigidbody = GetComponent<Rigidbody>();
	}

	public Rigidbody GetRigidbody() { return _rigidbody; }

	public void SetRigidbody(Rigidbody rigidbody) { _rigidbody = rigidbody; }

	public EntityDescriptor BuildDescriptorType(object[] extraImplementors) { return new StunnableMachineEntityDescriptor(new object[] { this }); }
}

internal sealed class StunnableMachineEntityDescriptor : EntityDescriptor
{
	public StunnableMachineEntityDescriptor(object[] implementors) : base(new INodeBuilder[] { new NodeBuilder<StunnableMachineNode>(), new NodeBuilder<MachineNode2>() }, implementors) { }
}
