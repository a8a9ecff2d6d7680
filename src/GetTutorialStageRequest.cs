/*
 * Sends operation 93 with an empty parameter table and turns the answer into a TutorialStageData;
 * the base constructor gets two error string keys and a zero.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

// The tutorial stage the player reached: op 93, the stage in parameter 1.
internal sealed class GetTutorialStageRequest : ServiceQueryBase<TutorialStageData>
{
	public GetTutorialStageRequest() : base("strWebServicesError", "strUnableLoadTutorial", 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 93;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest { Parameters = new Dictionary<byte, object>() };
	}

	protected override TutorialStageData ParseResponse(OperationResponse response)
	{
		// Convert.ToInt32 accepts whichever numeric type parameter 1 arrives as; if parameter 1 is
		// absent, the dictionary indexer throws KeyNotFoundException.
		return new TutorialStageData(Convert.ToInt32(response.Parameters[1]));
	}
}

internal sealed class TutorialStageData
{
	public readonly int Stage;

	public TutorialStageData(int stage)
	{
		Stage = stage;
	}
}
