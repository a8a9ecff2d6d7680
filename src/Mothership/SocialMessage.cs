namespace Mothership
{
	// A message of the social screens (friends, clan, party): what happened or is asked, a detail naming its subject and its data.
	internal sealed class SocialMessage
	{
		public readonly SocialMessageType messageDispatched;
		public readonly string extraDetails;
		public readonly object extraData;

		public SocialMessage(SocialMessageType messageDispatched, string extraDetails, object extraData)
		{
			this.messageDispatched = messageDispatched;
			this.extraDetails = extraDetails;
			this.extraData = extraData;
		}
	}

	internal enum SocialMessageType
	{
		None,
		Refresh,
		DataNeedsRefreshing,
		ConfigureYourClanData,
		ActivateYourClanTab,
		ChangeTabTypeAndSelect,
		SingleTabOnTopBackClicked,
		AllInvitationsDealtWith,
		CloseSocialScreens,
		ClickedOutsideSocial,
		MaximizeFriendScreen,
		MaximizeClanScreen,
		FriendScreenClosed,
		ClanJoined,
		ClanLeft,
		CreateClanUploadAvatarClicked,
		NewClanAvatarSelected
	}
}
