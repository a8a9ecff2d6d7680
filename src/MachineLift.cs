using Svelto.ECS;
using UnityEngine;

// A machine's lift: whether it is lifting or lowering, its power, the lift audio event it plays and that event's level.
// The audio plays on the machine's GameObject.
internal sealed class MachineLift : MonoBehaviour, ILiftStateComponent, ILiftAudioComponent, IPowerState, ILiftAudioLevelComponent, IEntityDescriptorHolder
{
	public float changeRate;

	public bool lifting { get; set; }
	public bool lowering { get; set; }
	public string playingAudio { get; set; } = string.Empty;
	public float currentPower { get; set; }
	public float power { get; set; }
	/// <summary>
	/// Comes only from the inspector field changeRate; engines can read it but not set it.
	/// </summary>
	public float powerChangeRate { get { return changeRate; } }
	public int audioLevel { get; set; }

	public EntityDescriptor BuildDescriptorType(object[] extraImplementors)
	{
		// extraImplementors is ignored; the audio goes to an AudioHolder for this GameObject.
		return new LiftAudioEntityDescriptor(new object[] { this, new AudioHolder { audioGO = gameObject } });
	}
}

internal sealed class LiftAudioEntityDescriptor : EntityDescriptor
{
	public LiftAudioEntityDescriptor(object[] implementors) : base(new INodeBuilder[] { new NodeBuilder<LiftAudioNode>() }, implementors) { }
}
