// The steps of the login funnel, each sent to analytics as it is reached.
internal sealed class ActionTracker
{
	/// <summary>
	/// Each constant's value is its own name, so analytics receives the step name as written; the
	/// fourteen steps run from game launch to the player level check.
	/// </summary>
	public const string GameLaunched = "GameLaunched";
	public const string LoginScreenOpened = "LoginScreenOpened";
	public const string LoginRequested = "LoginRequested";
	public const string Authenticated = "Authenticated";
	public const string AntiCheatConnected = "AntiCheatConnected";
	public const string AntiCheatValidated = "AntiCheatValidated";
	public const string VersionValid = "VersionValid";
	public const string VersionVerified = "VersionVerified";
	public const string ServerStatusChecked = "ServerStatusChecked";
	public const string ServerConfigRequested = "ServerConfigRequested";
	public const string ServerConfigLoaded = "ServerConfigLoaded";
	public const string UserValidated = "UserValidated";
	public const string PlayerSetUp = "PlayerSetUp";
	public const string PlayerLevelValidated = "PlayerLevelValidated";

	public void Track(string action)
	{
		// Every step is logged under the one LoginFunnel category with the step as its value;
		// nothing here stops a step from being logged twice or out of order.
		AnalyticsEvents.LogRaw("LoginFunnel", action);
	}
}
