/// <summary>
/// A machine's lift sound: where it plays, its lift state, power, event name and level.
/// </summary>
internal sealed class LiftAudioNode : Svelto.ECS.NodeWithID
{
	public AudioHolder audioHolder;
	public ILiftStateComponent liftState;
	public IPowerState powerState;
	public ILiftAudioComponent liftAudio;
	public ILiftAudioLevelComponent audio;
}

// The Fabric event a machine's lift parts play.
internal interface ILiftAudioComponent : IAudioSource
{
}

// Whether a machine's lift parts are lifting or lowering it.
internal interface ILiftStateComponent
{
	bool lifting { get; }
	bool lowering { get; }
}
