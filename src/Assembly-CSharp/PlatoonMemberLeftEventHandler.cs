using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class PlatoonMemberLeftEventHandler : PhotonEventHandlerBase<string, PartyStatus.PlatoonMemberState>, IBattleEventHandler, ISubmissionEngine<string, PartyStatus.PlatoonMemberState>, IInternalSocialEventsEngines
{
	public PlatoonMemberLeftEventHandler()
	{
	}

	public override SocialEventCode GetEventCode()
	{
		return SocialEventCode.PlatoonMemberLeft;
	}

	protected override void HandleEvent(EventData eventData)
	{
		string text = (string)eventData.Parameters[1];
		if (!FriendsList.currentPlatoon.IsInParty(text))
		{
			return;
		}
		PartyStatus.PlatoonMemberState state = PartyStatus.PlatoonMemberState.Invited;
		for (int i = 0; i < FriendsList.currentPlatoon.GetMembers().Length; i++)
		{
			PartyStatus member = FriendsList.currentPlatoon.GetMembers()[i];
			if (member.displayName == text)
			{
				state = member.state;
				break;
			}
		}
		if (FriendsList.currentPlatoon.GetPartySize() > 2)
		{
			FriendsList.currentPlatoon.RemoveMemberByName(text);
		}
		else
		{
			FriendsList.currentPlatoon = new FriendListResponse();
		}
		base.NotifyObservers(text, state);
		WebServicesCleanup.GetInstance().DispatchMessage<GUIMessages, FriendListResponse>((FriendListResponse)FriendsList.currentPlatoon.Clone());
	}
}
