// A chat channel the player is in: its name and privacy.
internal sealed class ChannelInfo
{
	/// <summary>
	/// Set once. Channels are matched on name and privacy together, as in ChatChannelList.Leave.
	/// </summary>
	readonly string name;
	readonly ChannelPrivacy privacy;

	public ChannelInfo(string name, ChannelPrivacy privacy)
	{
		this.name = name;
		this.privacy = privacy;
	}

	public string GetName()
	{
		return name;
	}

	public ChannelPrivacy GetPrivacy()
	{
		return privacy;
	}
}
