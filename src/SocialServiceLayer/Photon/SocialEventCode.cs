/*
 * Social event codes: friend and platoon events are 1 to 4, clan events are 20 to 24, and the
 * friend-list update is 25.
 */
namespace SocialServiceLayer.Photon
{
	internal enum SocialEventCode
	{
		FriendInviteReceived = 1,
		PlatoonInviteCancelled = 2,
		PlatoonMemberLeft = 3,
		PlatoonMemberStatusChanged = 4,
		ClanMembersUpdated = 20,
		ClanLeft = 21,
		ClanInviteReceived = 22,
		ClanMemberLeft = 23,
		ClanMemberJoined = 24,
		FriendListUpdated = 25
	}
}
