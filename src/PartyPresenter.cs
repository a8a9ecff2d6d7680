using System;
using ExitGames.Client.Photon;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

// The party bar's controller: a click on a free slot opens the invite popup; a click on a member opens that member's menu
// with what the player may do: leave or change avatar for oneself, and, as the leader, cancel an invitation or remove a
// member. A name given in the invite popup is invited, and a menu choice is sent to the server or opens the avatar screen.
// Whenever the party changes, the bar shows it.
internal sealed class PartyPresenter
{
	PartyGUIView view;

	[Inject] internal FriendRequestFactory RequestFactory { private get; set; }
	[Inject] internal IGuiScreenController ScreenNavigator { private get; set; }

	public void SetView(PartyGUIView partyView)
	{
		view = partyView;
		new Provider().Subscribe<GUIMessages, FriendListResponse>(ShowParty, null);
	}

	// Each slot of the bar shows the party's member at its place (the leader first), or is free. The party's data names no
	// avatars: the members show the first preset one.
	void ShowParty(FriendListResponse party)
	{
		PartyStatus[] members = party.GetMembers();
		// Inactive slots are included, so hidden ones are updated too.
		foreach (PartyIconView slot in view.GetComponentsInChildren<PartyIconView>(true))
		{
			int index = slot.PositionIndex;
			// With 2 members, slots 0 and 1 show them, and slot 2 is cleared: no name, no avatar,
			// Ready, not leader. Only index 0 is marked leader.
			view.BroadcastDown(index < members.Length ? new PlayerSlotMessage(index, members[index].displayName, new AvatarInfo(false, 0), members[index].state, index == 0) : new PlayerSlotMessage(index, string.Empty, null, PartyStatus.PlatoonMemberState.Ready, false));
		}
	}

	public void OnMessage(object message)
	{
		// These two kinds then reach the click test, which gives null for them and returns.
		if (message is TextValueHolder)
			Invite(((TextValueHolder)message).GetValue());
		else if (message is PartyPopupMenuEntry)
			OnMenuChoice((PartyPopupMenuEntry)message);
		Mothership_PartyIconOver click = message as Mothership_PartyIconOver;
		if (click == null)
			return;
		// An empty name marks a free slot: it opens the invite popup. A named slot opens the
		// member's menu.
		if (string.IsNullOrEmpty(click.playerName))
			view.BroadcastDown(new ShowPartyInviteMessage(click.buttonContainer));
		else
			view.BroadcastDown(new PartyMenuEntry(click.buttonContainer.GetComponent<UIWidget>(), click.playerName, GetMenuItems(click.playerName)));
	}

	void Invite(string name)
	{
		// The result shows in the popup: sent with no error, or the server's error body.
		Send(name, "PartyInvite", () => view.BroadcastDown(new PartyErrorMessage(true, string.Empty)), behaviour => view.BroadcastDown(new PartyErrorMessage(false, behaviour.errorBody)));
	}

	void OnMenuChoice(PartyPopupMenuEntry choice)
	{
		if (choice.item == PartyPopupMenuItems.ChangeAvatar)
			ScreenNavigator.ShowScreen(GuiScreens.AvatarSelection);
		else if (choice.item == PartyPopupMenuItems.LeaveParty)
			Send(Authentication.User.Instance().Username, "PartyLeave", () => view.BroadcastDown(new PartyLeaveMessage()), ErrorDialogueService.ShowServiceError);
		else
			Send(choice.label, choice.item == PartyPopupMenuItems.RemoveFromParty ? "PartyRemove" : "PartyCancelInvite", null, ErrorDialogueService.ShowServiceError);
	}

	void Send(string playerName, string action, Action onDone, Action<ServiceBehaviour> onFailed)
	{
		SocialActionRequest request = RequestFactory.Create<SocialActionRequest, string>(playerName);
		request.action = action;
		// onDone may be null: removals and cancellations show nothing on success.
		request.SetAnswer(new ServiceAnswer<OperationResponse>(delegate
		{
			if (onDone != null)
				onDone();
		}, onFailed)).Execute();
	}

	static PartyPopupMenuItems GetMenuItems(string name)
	{
		FriendListResponse party = FriendsList.currentPlatoon;
		// Oneself always gets leave and change avatar, whatever the party allows.
		if (name == Authentication.User.Instance().Username)
			return PartyPopupMenuItems.LeaveParty | PartyPopupMenuItems.ChangeAvatar;
		PartyStatus member = party.GetMember(name);
		// No items, 0, for a name not in the party or when the party does not allow inviting.
		if (member == null || !party.CanInvite())
			return 0;
		// An invited member can only have the invitation cancelled; any other member can only be
		// removed.
		return member.state == PartyStatus.PlatoonMemberState.Invited ? PartyPopupMenuItems.CancelPendingInvitation : PartyPopupMenuItems.RemoveFromParty;
	}
}

// Opens the invite-to-party popup by the slot clicked.
internal sealed class ShowPartyInviteMessage
{
	/// <summary>
	/// The popup opens by this slot's button container.
	/// </summary>
	public readonly GameObject slot;

	public ShowPartyInviteMessage(GameObject slot)
	{
		this.slot = slot;
	}
}

// The answer to a party invitation sent: whether it went, and the error when it did not.
internal sealed class PartyErrorMessage
{
	readonly bool sent;
	readonly string error;

	public PartyErrorMessage(bool sent, string error)
	{
		this.sent = sent;
		this.error = error;
	}

	public bool WasSent()
	{
		return sent;
	}

	public string GetError()
	{
		return error;
	}
}

// The player left the party.
internal sealed class PartyLeaveMessage
{
}

// The party GUI closed.
internal sealed class PartyCloseMessage
{
}
