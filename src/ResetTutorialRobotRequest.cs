/*
 * Sends operation 95 with the injected stage as parameter 1 and returns response parameter 2 as a
 * uint. Inject must be called before the request is built, since CreateOperationRequest reads the
 * stored stage.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

// Puts back the tutorial robot of a stage: op 95 with the stage, the robot's garage slot in parameter 2.
internal sealed class ResetTutorialRobotRequest : ServiceQueryBase<uint>, IServiceRequest<ResetTutorialRobotData>
{
	private ResetTutorialRobotData _stage;

	public ResetTutorialRobotRequest() : base("strWebServicesError", "strUnableResetTutorialRobot", 0)
	{
	}

	public void Inject(ResetTutorialRobotData stage)
	{
		_stage = stage;
	}

	protected override byte GetOperationCode()
	{
		return 95;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest { Parameters = new Dictionary<byte, object> { { 1, _stage.stage } } };
	}

	protected override uint ParseResponse(OperationResponse response)
	{
		// Indexing throws if parameter 2 is absent. Convert.ToUInt32 throws for a negative,
		// oversized or unconvertible value.
		return Convert.ToUInt32(response.Parameters[2]);
	}
}

internal sealed class ResetTutorialRobotData
{
	public readonly int stage;

	public ResetTutorialRobotData(int stage)
	{
		this.stage = stage;
	}
}
