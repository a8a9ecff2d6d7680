/*
 * A Photon operation for login data. Inject stores the Steam id, and CreateOperationRequest sends
 * it as parameter 1 under operation code 191. ParseResponse reads parameters 2, 3 and 4 of the
 * answer into a LoginDataResponse. Inject has to run before the request is executed, or parameter
 * 1 is sent as null.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

// Asks the web services what the player's Steam account brings at login: statistics to report, the reward data of the
// bundles awarded, and the rewards still pending.
internal sealed class LoginDataRequest : CompletableTask<LoginDataResponse>, IServiceRequest, IAnswerOnComplete<LoginDataResponse>, IServiceRequest<string>
{
	string _steamId;

	public LoginDataRequest() : base("strRobocloudError", "strUnableLoadLoginData", 0)
	{
	}

	public void Inject(string steamId)
	{
		_steamId = steamId;
	}

	protected override byte GetOperationCode()
	{
		return 191;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest { Parameters = new Dictionary<byte, object> { { 1, _steamId } } };
	}

	protected override LoginDataResponse ParseResponse(OperationResponse response)
	{
		// Parameters 2 and 3 are cast to string-keyed dictionaries and 4 to a string array; a
		// missing key or another type throws.
		return new LoginDataResponse((Dictionary<string, object>)response.Parameters[2], (Dictionary<string, object>)response.Parameters[3], (string[])response.Parameters[4]);
	}
}

/// <summary>
/// Keeps the parsed answer as given; each getter returns the stored instance itself.
/// </summary>
internal sealed class LoginDataResponse
{
	readonly Dictionary<string, object> _statistics, _rewardData;
	readonly string[] _pendingRewards;

	public LoginDataResponse(Dictionary<string, object> statistics, Dictionary<string, object> rewardData, string[] pendingRewards)
	{
		_statistics = statistics;
		_rewardData = rewardData;
		_pendingRewards = pendingRewards;
	}

	public Dictionary<string, object> GetStatistics()
	{
		return _statistics;
	}

	public Dictionary<string, object> GetRewardData()
	{
		return _rewardData;
	}

	public string[] GetPendingRewards()
	{
		return _pendingRewards;
	}
}
