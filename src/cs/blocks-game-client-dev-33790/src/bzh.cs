internal sealed class bzh : Svelto.ECS.NodeWithID
{
	public AudioHolder aabl;
	public em aabm;
	public IPowerState aabn;
	public cdt aabo;
	public ILiftAudioLevelComponent aabp;
}

// The Fabric event a machine's lift parts play.
internal interface cdt : IAudioSource
{
}

// Whether a machine's lift parts are lifting or lowering it.
internal interface em
{
	bool lifting { get; }
	bool lowering { get; }
}
