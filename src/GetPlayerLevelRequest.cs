/*
 * Requests one player's level data. Inject stores the player id, and CreateOperationRequest sends
 * it under key 94, so Inject must run first. ParseResponse reads level and experience from the
 * table in parameter 96, and earnings and purchases only when key 1 is present.
 */
using Network.Services;
using ExitGames.Client.Photon;

internal sealed class GetPlayerLevelRequest : MaintenanceAwareRequest<PlayerLevelData>, Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<PlayerLevelData>, Svelto.ServiceLayer.IServiceRequest<int>, IPlayerLevelRequest
{
	private int playerId;

	public GetPlayerLevelRequest() : base(StringLookup.Get(-1237719679), StringLookup.Get(-1237756688), 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 91;
	}

	public void Inject(int id)
	{
		playerId = id;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		OperationRequest operationRequest = new OperationRequest();
		operationRequest.OperationCode = GetOperationCode();
		operationRequest.Parameters = new System.Collections.Generic.Dictionary<byte, object>();
		operationRequest.Parameters[94] = playerId;
		return operationRequest;
	}

	protected override PlayerLevelData ParseResponse(OperationResponse response)
	{
		// If parameter 96 is not a Hashtable, the cast yields null and the next line throws.
		Hashtable levelTable = response.Parameters[96] as Hashtable;
		PlayerLevelData levelData = new PlayerLevelData();
		levelData.Level = (int)levelTable[StringLookup.Get(-1237758071)];
		levelData.Experience = (int)levelTable[StringLookup.Get(-1237758024)];
		// Key 2 is read whenever key 1 is present, so a response that carries earnings must also
		// carry purchases.
		if (response.Parameters.ContainsKey(1))
		{
			levelData.Earnings = (int)response.Parameters[1];
			levelData.Purchases = (int)response.Parameters[2];
		}
		return levelData;
	}
}
