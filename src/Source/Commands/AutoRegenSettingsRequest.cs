using ExitGames.Client.Photon;

// The auto-regeneration settings (operation 186): the wait in parameter 1, the time to full health in parameter 2.
internal sealed class AutoRegenSettingsRequest : CompletableTask<AutoRegenHealthSettingsData>
{
	public AutoRegenSettingsRequest() : base("strRobocloudError", "strUnableLoadPlayerStats", 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 186;
	}

	protected override AutoRegenHealthSettingsData ParseResponse(OperationResponse response)
	{
		// Each cast unboxes, so parameters 1 and 2 must hold floats exactly. A boxed double
		// throws.
		return new AutoRegenHealthSettingsData((float)response.Parameters[1], (float)response.Parameters[2]);
	}
}
