/*
 * Fetches session stats with operation 92 and caches them in FriendListState.cricketMatchScore.
 * While the cache is filled, Execute answers from it with no server round trip. Both paths call
 * MarkLoaded, so isDone becomes true and progress becomes 1.
 */
using System;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class GetSessionStatsRequest : MaintenanceAwareRequest<CommunityData>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<CommunityData>, ServiceRequest
{
	public GetSessionStatsRequest() : base("GetCricketMatchScore", "GetCricketMatchScoreFail", 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 92;
	}

	public override void Execute()
	{
		// A cache hit calls succeed only when an answer and callback exist, and marks the request
		// loaded either way.
		if (FriendListState.cricketMatchScore != null)
		{
			if (base.GetAnswer() != null && base.GetAnswer().succeed != null)
			{
				base.GetAnswer().succeed(new CommunityData(FriendListState.cricketMatchScore));
			}
			this.MarkLoaded();
		}
		else
		{
			base.Execute();
		}
	}

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest
		{
			OperationCode = this.GetOperationCode()
		};
	}

	protected override CommunityData ParseResponse(OperationResponse result)
	{
		// Reads a hashtable under key 110. Its four entries must be present with exactly these
		// types; unboxing a different numeric type throws InvalidCastException.
		Hashtable hashtable = (Hashtable)result[110];
		int[] categoryCpuLimits = (int[])hashtable["ci"];
		float costFactor = (float)hashtable["cts"];
		float ballsLeft = (float)hashtable["bl"];
		float runsScored = (float)hashtable["rs"];
		FriendListState.cricketMatchScore = new CommunityData(categoryCpuLimits, costFactor, ballsLeft, runsScored);
		this.MarkLoaded();
		// Each caller gets a new CommunityData built from the cached one rather than the cached
		// object itself.
		return new CommunityData(FriendListState.cricketMatchScore);
	}

	/// <summary>
	/// Completes the task: done is true and progress is full.
	/// </summary>
	private void MarkLoaded()
	{
		this.SetIsDone(true);
		this.SetProgress(1f);
	}

	public IAbstractTask WithCallback(Action<bool> info)
	{
		return null;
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

	public float GetProgress()
	{
		return this.m_progress;
	}

	private void SetProgress(float value)
	{
		this.m_progress = value;
	}

	private bool m_isDone;

	private float m_progress;
}
