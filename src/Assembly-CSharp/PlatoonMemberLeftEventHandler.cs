/*
 * Handles a platoon member leaving. It takes the name from parameter 1, ignores names not in the
 * current platoon, and records that member's state. It then removes the member, or replaces the
 * platoon with an empty response when at most two were in it. Finally it notifies observers with
 * the name and prior state and dispatches a clone of the platoon to the GUI.
 */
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
		string memberName = (string)eventData.Parameters[1];
		if (!FriendsList.currentPlatoon.IsInParty(memberName))
		{
			return;
		}
		// Falls back to Invited if no member's display name matches.
		PartyStatus.PlatoonMemberState state = PartyStatus.PlatoonMemberState.Invited;
		for (int i = 0; i < FriendsList.currentPlatoon.GetMembers().Length; i++)
		{
			PartyStatus member = FriendsList.currentPlatoon.GetMembers()[i];
			if (member.displayName == memberName)
			{
				state = member.state;
				break;
			}
		}
		// With three or more members the rest stay together. With two, only one would remain, so
		// the platoon is reset.
		if (FriendsList.currentPlatoon.GetPartySize() > 2)
		{
			FriendsList.currentPlatoon.RemoveMemberByName(memberName);
		}
		else
		{
			FriendsList.currentPlatoon = new FriendListResponse();
		}
		base.NotifyObservers(memberName, state);
		WebServicesCleanup.GetInstance().DispatchMessage<GUIMessages, FriendListResponse>((FriendListResponse)FriendsList.currentPlatoon.Clone());
	}
}
