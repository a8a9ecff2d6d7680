// The player's stats that the battle uses: the auto-regeneration settings.
internal sealed class PlayerStatsData
{
	readonly AutoRegenHealthSettingsData autoRegenSettings;

	public PlayerStatsData(AutoRegenHealthSettingsData autoRegenSettings)
	{
		this.autoRegenSettings = autoRegenSettings;
	}

	/// <summary>
	/// Returns the settings object given to the constructor.
	/// </summary>
	public AutoRegenHealthSettingsData GetAutoRegenSettings()
	{
		return autoRegenSettings;
	}
}
