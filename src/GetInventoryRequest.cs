/*
 * Fetches the player's inventory. If a cached copy exists it is returned at once; otherwise
 * operation 51 is sent with no parameters. The parsed response is stored in the cache, so later
 * requests skip the server.
 */
using Network.Services;
using Services;
using ExitGames.Client.Photon;

internal sealed class GetInventoryRequest : CompletableTask<InventoryData>, Svelto.ServiceLayer.IServiceRequest, Svelto.Tasks.IAbstractTask, Svelto.Tasks.ITask, Svelto.ServiceLayer.IAnswerOnComplete<InventoryData>, IInventoryRequest
{
	public GetInventoryRequest() : base(StringLookup.Get(-1237742382), StringLookup.Get(-1237758550), 3)
	{
	}

	protected override byte GetOperationCode()
	{
		return 51;
	}

	public override void Execute()
	{
		if (FriendListState.CachedInventory == null)
		{
			base.Execute();
		}
		else
		{
			// The cached path reports success only when an answer with a success handler has been
			// set, and it marks the task done either way.
			if (GetAnswer() != null && GetAnswer().succeed != null)
			{
				GetAnswer().succeed(FriendListState.CachedInventory);
			}
			MarkDone();
		}
	}

	protected override InventoryData ParseResponse(OperationResponse response)
	{
		// A missing key 61 or a value that is not a Hashtable throws here.
		Hashtable inventoryTable = (Hashtable)response.Parameters[61];
		InventoryData inventory = new InventoryData(inventoryTable);
		FriendListState.CachedInventory = inventory;
		return inventory;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		OperationRequest operationRequest = new OperationRequest();
		operationRequest.Parameters = new System.Collections.Generic.Dictionary<byte, object>();
		operationRequest.OperationCode = GetOperationCode();
		return operationRequest;
	}
}
