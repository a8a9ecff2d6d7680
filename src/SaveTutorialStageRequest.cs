/*
 * A ServiceQueryBase query carrying one SaveTutorialStageData. Inject must run before
 * CreateOperationRequest, because that method reads _stage.stage.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

// Saves the tutorial stage the player reached: op 94 with the stage.
internal sealed class SaveTutorialStageRequest : ServiceQueryBase<bool>, IServiceRequest<SaveTutorialStageData>
{
	private SaveTutorialStageData _stage;

	public SaveTutorialStageRequest() : base("strWebServicesError", "strUnableSaveTutorial", 0)
	{
	}

	public void Inject(SaveTutorialStageData stage)
	{
		_stage = stage;
	}

	protected override byte GetOperationCode()
	{
		return 94;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		// Parameter 1 carries the stage number, so stage 3 sends {1: 3}.
		return new OperationRequest { Parameters = new Dictionary<byte, object> { { 1, _stage.stage } } };
	}

	protected override bool ParseResponse(OperationResponse response)
	{
		// Any response counts as success, and its contents are never read.
		return true;
	}
}

internal sealed class SaveTutorialStageData
{
	public readonly int stage;

	public SaveTutorialStageData(int stage)
	{
		this.stage = stage;
	}
}
