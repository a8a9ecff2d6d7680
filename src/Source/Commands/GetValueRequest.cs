using ExitGames.Client.Photon;

// The value a local game round starts from (operation 184, parameter 1).
internal sealed class GetValueRequest : CompletableTask<int>
{
	public GetValueRequest() : base("strRobocloudError", "strUnableLoadGameData", 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 184;
	}

	protected override int ParseResponse(OperationResponse response)
	{
		// Unboxing needs an int exactly. Any other boxed type throws.
		return (int)response.Parameters[1];
	}
}
