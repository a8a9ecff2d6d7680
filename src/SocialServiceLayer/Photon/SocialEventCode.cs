namespace SocialServiceLayer.Photon
{
	internal enum SocialEventCode
	{
		FriendInviteReceived = 1,
		PlatoonInviteCancelled = 2,
		PlatoonMemberLeft = 3,
		PlatoonMemberStatusChanged = 4
	}
}
