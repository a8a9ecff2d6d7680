// A chat channel the player is in: its name and privacy.
internal sealed class ChannelInfo
{
	readonly string name;
	readonly ChannelPrivacy privacy;

	public ChannelInfo(string name, ChannelPrivacy privacy)
	{
		this.name = name;
		this.privacy = privacy;
	}

	public string __nd75dd6ebaf0b44968dacb873()
	{
		return name;
	}

	public ChannelPrivacy __n565954dd98f8f6430fce8a8f()
	{
		return privacy;
	}
}
