internal sealed class bjy : Svelto.ECS.NodeWithID
{
	public IOwnerIdComponent vrn;
	public ads vro;
	public ILiftAudioLevelComponent vrp;
}

// A part's status: its change dispatcher, and whether it is disabled.
internal interface ads
{
	Svelto.ECS.Legacy.Dispatcher<ads, int> __ndeef33de057c09cfa13daba1();
	bool __n10fcd162071b8013c58a92fb();
}

internal interface ILiftAudioLevelComponent
{
	int audioLevel { get; set; }
}
