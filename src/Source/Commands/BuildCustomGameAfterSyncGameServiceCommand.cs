using Svelto.Command;

// Sets up the session of a custom (local) game: its map and game mode.
internal sealed class BuildCustomGameAfterSyncGameServiceCommand : ICommand, IInjectableCommand<MatchParameters>
{
	MatchParameters match;

	public ICommand Inject(MatchParameters matchParameters)
	{
		match = matchParameters;
		return this;
	}

	/// <summary>
	/// Inject must run first, or match is null and this throws.
	/// </summary>
	public void Execute()
	{
		SessionState.MapName = match.GetName();
		SessionState.GameMode = match.GetGameMode();
	}
}
