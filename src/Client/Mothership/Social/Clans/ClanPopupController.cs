using ExitGames.Client.Photon;
using Robocraft.GUI;
using Svelto.IoC;
using Svelto.ServiceLayer;

// The clan member menu: what the player's rank allows to do to a member (accept or decline a request to join; promote,
// demote or remove a member of lower rank) and a party invitation for a member not in the party; a choice is sent to the server.
internal sealed class ClanPopupController : FriendsPopupBase
{
	string memberName;

	[Inject] internal FriendRequestFactory RequestFactory { private get; set; }

	public void ShowMemberActions(string name, ClanRole myRole, ClanRole memberRole, bool isPending, bool isInParty)
	{
		memberName = name;
		ClearItems();
		// Only ranks other than Member can answer a request to join. A Member sees no accept or
		// decline.
		if (isPending && myRole != ClanRole.Member)
		{
			AddAction("ClanAccept");
			AddAction("ClanDecline");
		}
		else if (!isPending && myRole < memberRole)
		{
			// Only the leader changes ranks: a Member is promoted and any other lower rank is
			// demoted. Officers can only remove.
			if (myRole == ClanRole.Leader)
				AddAction(memberRole == ClanRole.Member ? "ClanPromote" : "ClanDemote");
			AddAction("ClanKick");
		}
		if (!isInParty)
			AddAction("PartyInvite");
		DisableShortcuts();
	}

	void AddAction(string action)
	{
		// The label is looked up as "str" plus the action, e.g. "strClanKick". The bare action
		// name is what a click sends.
		AddItem(StringTableBase<StringTable>.Instance.GetString("str" + action), action);
	}

	internal override void OnComponentMessage(GenericComponentMessage message)
	{
		if (message.Message != MessageType.ButtonClicked)
			return;
		// The menu closes before the request is sent. A failure shows a service error and does not
		// reopen it.
		OnHide();
		SocialActionRequest request = RequestFactory.Create<SocialActionRequest, string>(memberName);
		// Originator is the action name that AddAction gave the item, and it is sent as parameter
		// 2.
		request.action = message.Originator;
		request.SetAnswer(new ServiceAnswer<OperationResponse>(ErrorDialogueService.ShowServiceError)).Execute();
	}
}

// What the player does to another player (named in parameter 1): a clan rank change, removal or answer to a request to
// join, or a party invitation, removal or leave (parameter 2).
internal sealed class SocialActionRequest : SocialRequest<string, OperationResponse>
{
	public string action;

	public SocialActionRequest() : base(177) { }

	protected override OperationRequest CreateOperationRequest()
	{
		OperationRequest request = base.CreateOperationRequest();
		request.Parameters[2] = action;
		return request;
	}

	protected override OperationResponse ParseResponse(OperationResponse response)
	{
		return response;
	}
}
