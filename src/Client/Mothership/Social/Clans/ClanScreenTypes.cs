// The sections (tabs) of the clan screen.
internal enum ClanSectionType
{
	YourClan,
	CreateClan
}

// What the player's clan section shows: no clan (the player is in none), the player's own clan, or another clan.
internal enum ClanViewMode
{
	NoClan,
	YourClan,
	AnotherClan
}

// A player chosen in a friend or clan member list.
internal sealed class FriendSelectedEvent
{
	public readonly string name;

	public FriendSelectedEvent(string name)
	{
		this.name = name;
	}
}

// Whether the player has a party invitation waiting for an answer.
internal sealed class SocialReceivedPartyInviteMessage
{
	public readonly bool pendingInvite;

	public SocialReceivedPartyInviteMessage(bool pendingInvite)
	{
		this.pendingInvite = pendingInvite;
	}
}

// Switches the social screen to a tab type and selects a section in it.
internal sealed class ChangeTabTypeData
{
	public readonly int tabType;
	public readonly ClanSectionType section;

	public ChangeTabTypeData(int tabType, ClanSectionType section)
	{
		this.tabType = tabType;
		this.section = section;
	}
}

// Going back from a tab shown on its own: whether to refresh the tab and whether to keep it.
internal sealed class TabBackData
{
	public readonly bool refresh;
	public readonly bool keep;

	public TabBackData(bool refresh, bool keep)
	{
		this.refresh = refresh;
		this.keep = keep;
	}
}
