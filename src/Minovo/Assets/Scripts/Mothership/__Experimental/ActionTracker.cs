// The steps of the login funnel, each sent to analytics as it is reached.
internal sealed class ActionTracker
{
	public const string ActionOne = "GameLaunched";
	public const string ActionTwo = "LoginScreenOpened";
	public const string ActionThree = "LoginRequested";
	public const string ActionFour = "Authenticated";
	public const string ActionFive = "AntiCheatConnected";
	public const string ActionSix = "AntiCheatValidated";
	public const string ActionSeven = "VersionValid";
	public const string ActionEight = "VersionVerified";
	public const string ActionNine = "ServerStatusChecked";
	public const string ActionTen = "ServerConfigRequested";
	public const string ActionEleven = "ServerConfigLoaded";
	public const string ActionTwelve = "UserValidated";
	public const string ActionThirteen = "PlayerSetUp";
	public const string ActionFourteen = "PlayerLevelValidated";

	public void Track(string action)
	{
		AnalyticsEvents.LogRaw("LoginFunnel", action);
	}
}
