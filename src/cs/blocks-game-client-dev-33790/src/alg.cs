using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

// The tutorial stage the player reached: op 93, the stage in parameter 1.
internal sealed class alg : ServiceQueryBase<bnm>
{
	public alg() : base("strWebServicesError", "strUnableLoadTutorial", 0)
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

	protected override bnm ParseResponse(OperationResponse response)
	{
		return new bnm(Convert.ToInt32(response.Parameters[1]));
	}
}

internal sealed class bnm
{
	public readonly int wqz;

	public bnm(int stage)
	{
		wqz = stage;
	}
}
