using ExitGames.Client.Photon;

// The player's battle stats (operation 183): the auto-regeneration wait in parameter 1, the time to full health in 2.
internal sealed class PlayerStatsRequest : CompletableTask<PlayerStatsData>
{
	public PlayerStatsRequest() : base("strRobocloudError", "strUnableLoadPlayerStats", 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 183;
	}

	protected override PlayerStatsData ParseResponse(OperationResponse response)
	{
		// Reads the same two parameters as AutoRegenSettingsRequest. Both must be boxed floats.
		return new PlayerStatsData(new AutoRegenHealthSettingsData((float)response.Parameters[1], (float)response.Parameters[2]));
	}
}
