// The player's game settings: HasChanges is set when they were changed and not yet applied.
internal static class GameSettings
{
	/// <summary>
	/// Cleared by GameBootstrap at the end of startup, just before the settings are applied.
	/// </summary>
	public static bool HasChanges;
}
