/// <summary>
/// One lift part: its owner machine, its status and its audio level.
/// </summary>
internal sealed class LiftPartAudioNode : Svelto.ECS.NodeWithID
{
	public IOwnerIdComponent owner;
	public IPartStatus status;
	public ILiftAudioLevelComponent audio;
}

// A part's status: its change dispatcher, and whether it is disabled.
internal interface IPartStatus
{
	Svelto.ECS.Legacy.Dispatcher<IPartStatus, int> GetStatusDispatcher();
	bool IsDisabled();
}

internal interface ILiftAudioLevelComponent
{
	int audioLevel { get; set; }
}
