/*
 * Declares the clan request interfaces and their social-server implementations. Each one passes
 * its operation code to SocialRequest and shapes the reply in ParseResponse. The load and accept
 * requests share ClanDataSnapshot.Parse. Loading the player's own clan also refreshes
 * FriendsList's members, and leaving clears FriendsList's clan info.
 */
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface ILoadMyClanRequest : IServiceRequest, IAnswerOnComplete<ClanDataSnapshot>, ITask
{
}

internal interface ILoadClanInfoRequest : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<ClanDataSnapshot>, ITask
{
}

internal interface IAcceptClanInviteRequest : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<ClanDataSnapshot>
{
}

internal interface ILeaveClanRequest : IServiceRequest, IAnswerOnComplete
{
}

// The player's own clan (null when the player is in none); its members are kept in FriendsList.
internal sealed class LoadMyClanRequest : SocialRequest<string, ClanDataSnapshot>, ILoadMyClanRequest
{
	public LoadMyClanRequest() : base(179) { }

	protected override ClanDataSnapshot ParseResponse(OperationResponse response)
	{
		ClanDataSnapshot clan = ClanDataSnapshot.Parse(response);
		// With no clan, an empty array is stored instead of null, so FriendsList's previous
		// members are cleared rather than kept.
		FriendsList.SetMembers(clan == null ? new ClanMember[0] : clan.MemberEntries);
		return clan;
	}
}

// Another clan, by name.
internal sealed class LoadClanInfoRequest : SocialRequest<string, ClanDataSnapshot>, ILoadClanInfoRequest
{
	public LoadClanInfoRequest() : base(161) { }

	protected override ClanDataSnapshot ParseResponse(OperationResponse response)
	{
		return ClanDataSnapshot.Parse(response);
	}
}

// Joins the named clan on its invitation; answers the clan joined.
internal sealed class AcceptClanInviteRequest : SocialRequest<string, ClanDataSnapshot>, IAcceptClanInviteRequest
{
	public AcceptClanInviteRequest() : base(162) { }

	protected override ClanDataSnapshot ParseResponse(OperationResponse response)
	{
		return ClanDataSnapshot.Parse(response);
	}
}

internal sealed class LeaveClanRequest : SocialRequest<string, OperationResponse>, ILeaveClanRequest
{
	public LeaveClanRequest() : base(163) { }

	protected override OperationResponse ParseResponse(OperationResponse response)
	{
		// This runs only when a reply is parsed, so the cached clan is cleared once the server has
		// answered.
		FriendsList.mPlayerClanInfo = null;
		return response;
	}

	public IServiceRequest SetAnswer(IServiceAnswer answer)
	{
		// Adapts an answer that takes no value: the reply is dropped and only succeed is called,
		// while failure goes to the same failed handler.
		return SetAnswer(new ServiceAnswer<OperationResponse>(delegate { answer.succeed(); }, answer.failed));
	}
}
