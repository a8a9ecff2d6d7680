using Svelto.ECS;
using Svelto.ECS.Legacy;
using UnityEngine;

// A machine's force level sounds: the events of each level, their fade times, the timer of the next level check, and the
// dispatcher that tells the sounds to stop. They play on the machine's GameObject.
internal sealed class MachineForceSounds : MonoBehaviour, IFloatAccessor, IDispatcherHolder, IEntityDescriptorHolder
{
	public SoundConfig soundConfig = new SoundConfig();
	public SoundTiming soundTiming = new SoundTiming();
	/// <summary>
	/// Seconds left until the next level check, read and written through GetFloat and SetFloat.
	/// </summary>
	private float _checkTimer;
	private Dispatcher<IDispatcherHolder, int> _stop;

	private void Awake()
	{
		// Created in Awake, so GetStopDispatcher returns null until Awake has run.
		_stop = new Dispatcher<IDispatcherHolder, int>(this);
	}

	public float GetFloat() { return _checkTimer; }

	public void SetFloat(float value) { _checkTimer = value; }

	public Dispatcher<IDispatcherHolder, int> GetStopDispatcher() { return _stop; }

	public EntityDescriptor BuildDescriptorType(object[] extraImplementors)
	{
		// A new SoundState on every build, so each entity starts with all levels off and silent.
		// This component serves the timer and the stop dispatcher.
		return new ForceSoundsEntityDescriptor(new object[] { this, soundConfig, soundTiming, new SoundState(), new AudioHolder { audioGO = gameObject } });
	}
}

internal sealed class ForceSoundsEntityDescriptor : EntityDescriptor
{
	public ForceSoundsEntityDescriptor(object[] implementors) : base(new INodeBuilder[] { new NodeBuilder<SoundNode>() }, implementors) { }
}
