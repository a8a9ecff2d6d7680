/*
 * Sends operation 97 with an empty parameter dictionary. ParseResponse never reads the response,
 * so any response that reaches it yields true.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;

// Tells the server the player completed the tutorial: op 97.
internal sealed class CompleteTutorialRequest : ServiceQueryBase<bool>
{
	public CompleteTutorialRequest() : base("strWebServicesError", "strUnableCompleteTutorial", 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 97;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest { Parameters = new Dictionary<byte, object>() };
	}

	protected override bool ParseResponse(OperationResponse response)
	{
		return true;
	}
}
