/*
 * Each AddRelation pairs the type that callers ask for with the class that serves it. A third type
 * argument, when present, is the request's parameter type, such as string or ChannelInfo. Several
 * relations map a class to itself, so callers ask for the concrete class. Because the factory
 * implements both interfaces, one instance serves both.
 */
using Svelto.ServiceLayer;

// The social service requests: each request type and the class that answers it.
internal sealed class FriendRequestFactory : ServiceRequestFactory, ServiceRequestFactory2
{
	/// <summary>
	/// Every relation is registered at construction, so a type must be added here before it can be
	/// requested.
	/// </summary>
	public FriendRequestFactory()
	{
		AddRelation<IClanInfoRequest, GetClanInfoRequest>();
		AddRelation<FetchInvitationsRequest, FetchInvitationsRequest>();
		AddRelation<SubmitInvitationsRequest, SubmitInvitationsRequest>();
		AddRelation<ILoadMyClanRequest, LoadMyClanRequest>();
		AddRelation<ILoadClanInfoRequest, LoadClanInfoRequest, string>();
		AddRelation<IAcceptClanInviteRequest, AcceptClanInviteRequest, string>();
		AddRelation<ILeaveClanRequest, LeaveClanRequest>();
		// These two relations map a request type to a class of a different name, so a lookup of
		// FriendsListRequest yields LoadFriendListRequest and a lookup of FriendsRequest yields
		// PendingPartyInviteRequest.
		AddRelation<FriendsListRequest, LoadFriendListRequest>();
		AddRelation<FriendsRequest, PendingPartyInviteRequest>();
		AddRelation<FriendLookupRequest, FriendLookupRequest, string>();
		AddRelation<AddFriendRequest, AddFriendRequest, string>();
		AddRelation<RemoveFriendRequest, RemoveFriendRequest, string>();
		AddRelation<IBoolAnswerRequest, BoolAnswerRequest>();
		AddRelation<IPlayerListRequest, GetFriendNamesRequest>();
		AddRelation<IRequestDone, PhotonAuthRequest, string>();
		AddRelation<AvatarImageRequest, AvatarImageRequest, string>();
		AddRelation<ChatChannelsRequest, ChatChannelsRequest>();
		AddRelation<JoinChannelRequest, JoinChannelRequest, ChannelInfo>();
		AddRelation<LeaveChannelRequest, LeaveChannelRequest, ChannelInfo>();
		AddRelation<SocialActionRequest, SocialActionRequest, string>();
		AddRelation<ClanSeasonRewardsRequest, ClanSeasonRewardsRequest>();
		AddRelation<PlayerProgressionRequest, PlayerProgressionRequest>();
		AddRelation<IResetSeasonRewardRequest, ResetSeasonRewardRequest, string>();
		AddRelation<CloseLobbyRequest, CloseLobbyRequest>();
	}
}

// The social request factory as the friend-list chat commands name it.
internal interface ServiceRequestFactory2 : IServiceRequestFactory
{
}
