/*
 * Fetches the local player's clan info and caches it in FriendsList.mPlayerClanInfo. Once the
 * cache is filled, Execute answers from it without a server request. isDone turns true on a cache
 * hit, on a parsed response (even an empty one) and on failure.
 */
using System;
using ExitGames.Client.Photon;
using SocialServiceLayer;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class GetClanInfoRequest : ParameterizedRequest<ClanInfo>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<ClanInfo>, IClanInfoRequest
{
	public GetClanInfoRequest() : base("GetMyClanInfoRequest", "GetMyClanInfoFailed", 0)
	{
	}

	public bool isDone
	{
		get
		{
			return this.m_isDone;
		}
	}

	private void SetIsDone(bool value)
	{
		this.m_isDone = value;
	}

	protected override byte GetOperationCode()
	{
		return 43;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest();
	}

	protected override ClanInfo ParseResponse(OperationResponse result)
	{
		this.SetIsDone(true);
		// isDone is already set above. A response without key 31 returns null and leaves the cache
		// empty, so the next Execute asks the server again.
		if (!result.Parameters.ContainsKey(31))
		{
			return null;
		}
		// When key 31 is present, keys 32 and 34 must also be present with these types, or the
		// lookups and casts throw.
		string clanName = (string)result.Parameters[31];
		string clanDescription = (string)result.Parameters[32];
		ClanType clanType = (ClanType)(int)result.Parameters[34];
		FriendsList.mPlayerClanInfo = new ClanInfo(clanName, clanDescription, clanType, 1);
		return FriendsList.mPlayerClanInfo;
	}

	/// <summary>
	/// A cache hit calls succeed only when both an answer and a succeed callback were set.
	/// </summary>
	public override void Execute()
	{
		if (FriendsList.mPlayerClanInfo != null)
		{
			this.SetIsDone(true);
			if (base.GetAnswer() != null && base.GetAnswer().succeed != null)
			{
				base.GetAnswer().succeed(FriendsList.mPlayerClanInfo);
			}
		}
		else
		{
			base.Execute();
		}
	}

	protected override void OnFailed(Exception except)
	{
		this.SetIsDone(true);
		base.OnFailed(except);
	}

	private bool m_isDone;
}
