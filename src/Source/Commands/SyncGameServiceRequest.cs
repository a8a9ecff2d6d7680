using ExitGames.Client.Photon;

// Brings the game service in step with the client (operation 189); it answers its game mode in parameter 1.
internal sealed class SyncGameServiceRequest : CompletableTask<GameModeData>
{
	public SyncGameServiceRequest() : base("strRobocloudError", "strUnableLoadGameData", 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 189;
	}

	protected override GameModeData ParseResponse(OperationResponse response)
	{
		// Unboxed as int, then converted. A value with no GameModeType member still passes through
		// as a number.
		return new GameModeData { gameMode = (GameModeType)(int)response.Parameters[1] };
	}
}
