using UnityEngine;

// The party bar's controller: a click on a free slot opens the invite popup; a click on a member opens that member's menu
// with what the player may do: leave or change avatar for oneself, and, as the leader, cancel an invitation or remove a member.
internal sealed class PartyPresenter
{
	PartyGUIView view;

	public void SetView(PartyGUIView partyView)
	{
		view = partyView;
	}

	public void OnMessage(object message)
	{
		Mothership_PartyIconOver click = message as Mothership_PartyIconOver;
		if (click == null)
			return;
		if (string.IsNullOrEmpty(click.playerName))
			view.BroadcastDown(new ShowPartyInviteMessage(click.buttonContainer));
		else
			view.BroadcastDown(new PartyMenuEntry(click.buttonContainer.GetComponent<UIWidget>(), click.playerName, GetMenuItems(click.playerName)));
	}

	static PartyPopupMenuItems GetMenuItems(string name)
	{
		FriendListResponse party = FriendsList.currentPlatoon;
		if (name == Authentication.User.Instance().Username)
			return PartyPopupMenuItems.LeaveParty | PartyPopupMenuItems.ChangeAvatar;
		PartyStatus member = party.GetMember(name);
		if (member == null || !party.CanInvite())
			return 0;
		return member.state == PartyStatus.PlatoonMemberState.Invited ? PartyPopupMenuItems.CancelPendingInvitation : PartyPopupMenuItems.RemoveFromParty;
	}
}

// Opens the invite-to-party popup by the slot clicked.
internal sealed class ShowPartyInviteMessage
{
	public readonly GameObject sax;

	public ShowPartyInviteMessage(GameObject slot)
	{
		sax = slot;
	}
}
