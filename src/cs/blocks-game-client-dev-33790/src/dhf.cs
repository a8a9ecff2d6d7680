using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

// Puts back the tutorial robot of a stage: op 95 with the stage, the robot's garage slot in parameter 2.
internal sealed class dhf : ServiceQueryBase<uint>, IServiceRequest<qr>
{
	private qr _stage;

	public dhf() : base("strWebServicesError", "strUnableResetTutorialRobot", 0)
	{
	}

	public void Inject(qr stage)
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
		return Convert.ToUInt32(response.Parameters[2]);
	}
}

internal sealed class qr
{
	public readonly int stage;

	public qr(int stage)
	{
		this.stage = stage;
	}
}
