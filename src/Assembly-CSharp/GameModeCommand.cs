using Svelto.Command;

// Reports a game mode flag (such as whether the player is returning) to analytics.
internal sealed class GameModeCommand : ICommand, IInjectableCommand<GameModeRequest>
{
	private GameModeRequest _request;

	public ICommand Inject(GameModeRequest request)
	{
		_request = request;
		return this;
	}

	public void Execute()
	{
		AnalyticsEvents.LogFlagChanged(_request.Name, _request.Value);
	}
}
