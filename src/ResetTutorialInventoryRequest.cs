/*
 * Sends operation 96 with an empty parameter table.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;

// Puts back the tutorial's inventory: op 96.
internal sealed class ResetTutorialInventoryRequest : ServiceQueryBase<bool>
{
	public ResetTutorialInventoryRequest() : base("strWebServicesError", "strUnableResetTutorialInventory", 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 96;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest { Parameters = new Dictionary<byte, object>() };
	}

	protected override bool ParseResponse(OperationResponse response)
	{
		// The response is not read, so any response that reaches parsing yields true.
		return true;
	}
}
