/*
 * Keeps running and ready flags and exposes them through IBoolStateSource. Only a change from
 * running to stopped fires the dispatcher, with the GameObject's instance id as payload. The
 * component builds its own entity from a descriptor with one OwnerNode and itself as the only
 * implementor.
 */
using Svelto.ECS;
using Svelto.ECS.Legacy;
using UnityEngine;

// An element shown while it runs: when it stops running its dispatcher tells so, and the element is hidden.
internal sealed class HideableElement : MonoBehaviour, IBoolStateSource, ITransformComponent, IEntityDescriptorHolder
{
	private bool _running;
	private bool _ready;
	private Dispatcher<IBoolStateSource, int> _stopped;

	public Transform T { get { return transform; } }

	private void Awake()
	{
		// Made in Awake, so GetDispatcher returns null before the component wakes.
		_stopped = new Dispatcher<IBoolStateSource, int>(this);
	}

	public bool IsRunning() { return _running; }

	public void SetRunning(bool running)
	{
		bool stopping = _running && !running;
		_running = running;
		if (stopping)
		{
			int id = gameObject.GetInstanceID();
			_stopped.Dispatch(ref id);
		}
	}

	public bool IsReady() { return _ready; }

	public void SetReady(bool ready) { _ready = ready; }

	public Dispatcher<IBoolStateSource, int> GetDispatcher() { return _stopped; }

	public EntityDescriptor BuildDescriptorType(object[] extraImplementors) { return new HideableElementEntityDescriptor(new object[] { this }); }
}

internal sealed class HideableElementEntityDescriptor : EntityDescriptor
{
	public HideableElementEntityDescriptor(object[] implementors) : base(new INodeBuilder[] { new NodeBuilder<OwnerNode>() }, implementors) { }
}
