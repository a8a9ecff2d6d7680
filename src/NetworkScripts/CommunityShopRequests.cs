/*
 * Declares an interface per request, which callers ask the request factory for, and implements
 * each as a Photon operation. Each class has its own code, writes the injected values as numbered
 * parameters, and reads numbered response parameters back into the answer type. Feed, earnings and
 * robot loads derive from MaintenanceAwareRequest; the acknowledged shop actions share
 * RobotShopRequest.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

// The community robot shop's requests to the web-services server (operations 130 to 138).
internal interface ICommunityFeedRequest : IServiceRequest, IServiceRequest<SearchFilterState>, IAnswerOnComplete<RobotEntry[]> { }
internal interface EarningsQuery : IServiceRequest, IAnswerOnComplete<PlayerLevelData> { }
internal interface EarningsRequest : IServiceRequest, IAnswerOnComplete<PlayerLevelData> { }
/// <summary>
/// ForceRefresh makes the next Execute go to the server even when the robot is already cached.
/// </summary>
internal interface RobotLoadRequest : IServiceRequest, IServiceRequest<int>, IAnswerOnComplete<BytePair> { void ForceRefresh(); }
internal interface FeatureRequest : IServiceRequest, IServiceRequest<int>, IAnswerOnComplete { }
internal interface HideFeatureRequest : IServiceRequest, IServiceRequest<int>, IAnswerOnComplete { }
internal interface RestoreFeatureRequest : IServiceRequest, IServiceRequest<int>, IAnswerOnComplete { }
internal interface ReportAbuseRequest : IServiceRequest, IServiceRequest<ReportAbuseData>, IAnswerOnComplete { }
internal interface IRobotPurchaseRequest : IServiceRequest, IServiceRequest<TransactionRequest>, IAnswerOnComplete { }

// A page of the feed: parameter 1 holds one Hashtable per robot (id, name, owner, price, cubes).
internal sealed class CommunityFeedRequest : MaintenanceAwareRequest<RobotEntry[]>, ICommunityFeedRequest
{
	SearchFilterState filter;

	public CommunityFeedRequest() : base("strRobocloudError", "strUnableLoadCommunityShop", 0) { }

	public void Inject(SearchFilterState value) { filter = value; }

	protected override byte GetOperationCode() { return 130; }

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest { Parameters = filter.ToParameters() };
	}

	protected override RobotEntry[] ParseResponse(OperationResponse response)
	{
		// Each Hashtable needs those keys with matching types, since id is unboxed as int. Price
		// goes through Convert, so any numeric type in range is accepted. An empty array gives an
		// empty page.
		Hashtable[] entries = (Hashtable[])response.Parameters[1];
		RobotEntry[] page = new RobotEntry[entries.Length];
		for (int i = 0; i < entries.Length; i++)
			page[i] = new RobotEntry(new RobotData((int)entries[i]["id"], (string)entries[i]["name"], (string)entries[i]["owner"], System.Convert.ToUInt32(entries[i]["price"]), (byte[])entries[i]["cubes"]));
		return page;
	}
}

// The player's shop earnings: the query reads them, the claim (operation 132) collects them.
internal class EarningsQueryRequest : MaintenanceAwareRequest<PlayerLevelData>, EarningsQuery
{
	public EarningsQueryRequest() : base("strRobocloudError", "strUnableLoadEarnings", 0) { }

	protected override byte GetOperationCode() { return 131; }

	protected override PlayerLevelData ParseResponse(OperationResponse response)
	{
		PlayerLevelData earnings = new PlayerLevelData();
		// Parameters 1 and 2 are unboxed as int. CollectEarningsRequest reuses this parsing, so
		// the claim's response must carry the same two values.
		earnings.Earnings = (int)response.Parameters[1];
		earnings.Purchases = (int)response.Parameters[2];
		return earnings;
	}
}

/// <summary>
/// Only the operation code differs from the query: the same constructor messages and response
/// parsing apply.
/// </summary>
internal sealed class CollectEarningsRequest : EarningsQueryRequest, EarningsRequest
{
	protected override byte GetOperationCode() { return 132; }
}

// A robot's cube data and colours; kept per robot unless a refresh is asked for.
internal sealed class LoadRobotRequest : MaintenanceAwareRequest<BytePair>, RobotLoadRequest
{
	/// <summary>
	/// Static, so every LoadRobotRequest shares one cache keyed by robot id. Entries are only ever
	/// added or overwritten, never removed.
	/// </summary>
	static readonly Dictionary<int, BytePair> loaded = new Dictionary<int, BytePair>();
	int robotId;
	bool forceRefresh;

	public LoadRobotRequest() : base("strRobocloudError", "strUnableLoadRobot", 0) { }

	public void Inject(int value) { robotId = value; }

	public void ForceRefresh() { forceRefresh = true; }

	protected override byte GetOperationCode() { return 133; }

	public override void Execute()
	{
		BytePair robot;
		// A cached robot is answered at once, inside Execute, without contacting the server. If no
		// answer or success callback was set, the call does nothing.
		if (!forceRefresh && loaded.TryGetValue(robotId, out robot))
		{
			if (GetAnswer() != null && GetAnswer().succeed != null)
				GetAnswer().succeed(robot);
			return;
		}
		base.Execute();
	}

	protected override OperationRequest CreateOperationRequest()
	{
		OperationRequest request = new OperationRequest();
		request.Parameters[1] = robotId;
		return request;
	}

	protected override BytePair ParseResponse(OperationResponse response)
	{
		BytePair robot = new BytePair();
		robot.Key = (byte[])response.Parameters[2];
		robot.Value = (byte[])response.Parameters[3];
		// Storing the robot as it is parsed lets later requests for this id skip the server; a
		// forced refresh overwrites the old entry.
		loaded[robotId] = robot;
		return robot;
	}
}

// A request about one robot of the shop, acknowledged by the server.
internal abstract class RobotShopRequest<T> : PhotonRequestBase, IServiceRequest<T>
{
	protected T parameter;

	protected RobotShopRequest() : base("strRobocloudError", "strRobotShopActionFailed", 0) { }

	public void Inject(T value) { parameter = value; }

	protected override OperationRequest CreateOperationRequest()
	{
		OperationRequest request = new OperationRequest();
		// The base sends the injected value itself as parameter 1, which suits the int robot id of
		// the feature, hide and restore requests.
		request.Parameters[1] = parameter;
		return request;
	}
}

internal sealed class FeatureRobotRequest : RobotShopRequest<int>, FeatureRequest
{
	protected override byte GetOperationCode() { return 134; }
}

internal sealed class HideFeaturedRobotRequest : RobotShopRequest<int>, HideFeatureRequest
{
	protected override byte GetOperationCode() { return 135; }
}

internal sealed class RestoreFeaturedRobotRequest : RobotShopRequest<int>, RestoreFeatureRequest
{
	protected override byte GetOperationCode() { return 136; }
}

internal sealed class ReportRobotRequest : RobotShopRequest<ReportAbuseData>, ReportAbuseRequest
{
	protected override byte GetOperationCode() { return 137; }

	protected override OperationRequest CreateOperationRequest()
	{
		OperationRequest request = new OperationRequest();
		// Overrides the base so the report sends its robot id and reason as parameters 1 and 2
		// rather than the whole ReportAbuseData.
		request.Parameters[1] = parameter.RobotId;
		request.Parameters[2] = parameter.Reason;
		return request;
	}
}

internal sealed class RobotPurchaseRequest : RobotShopRequest<TransactionRequest>, IRobotPurchaseRequest
{
	protected override byte GetOperationCode() { return 138; }

	protected override OperationRequest CreateOperationRequest()
	{
		OperationRequest request = new OperationRequest();
		request.Parameters[1] = parameter.Robot.GetData().GetBlueprintId();
		// Parameter 2 is the price the player pays: the robot's sunk cost for a subsidised
		// purchase, otherwise its full price, each cast to int.
		request.Parameters[2] = parameter.Type == Mothership.RobotShopTransactionType.SUBSIDISED_COST ? (int)parameter.Robot.GetSunkCost() : (int)parameter.Robot.GetData().GetFullPrice();
		return request;
	}
}
