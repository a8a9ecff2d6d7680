/// <summary>
/// Match settings fixed at construction: level name, multiplayer flag, game mode and tutorial flag,
/// set only through private setters called from the constructors. The two-argument form leaves the
/// game mode at its default enum value, and the three-argument form leaves the tutorial flag at its
/// default of false.
/// </summary>
internal sealed class MatchParameters
{
	public MatchParameters(string level, bool isMultiplayer)
	{
		this.SetName(level);
		this.SetIsMultiplayer(isMultiplayer);
		this.SetIsTutorial(false);
	}

	public MatchParameters(string level, bool isMultiplayer, GameModeType gameMode)
	{
		this.SetName(level);
		this.SetIsMultiplayer(isMultiplayer);
		this.SetGameMode(gameMode);
	}

	public string GetName()
	{
		return this._level;
	}

	private void SetName(string level)
	{
		this._level = level;
	}

	public bool IsMultiplayer()
	{
		return this._isMultiplayer;
	}

	private void SetIsMultiplayer(bool isMultiplayer)
	{
		this._isMultiplayer = isMultiplayer;
	}

	public GameModeType GetGameMode()
	{
		return this._gameMode;
	}

	private void SetGameMode(GameModeType gameMode)
	{
		this._gameMode = gameMode;
	}

	public bool IsTutorial()
	{
		return this._isTutorial;
	}

	private void SetIsTutorial(bool isTutorial)
	{
		this._isTutorial = isTutorial;
	}

	private string _level;

	private bool _isMultiplayer;

	private GameModeType _gameMode;

	private bool _isTutorial;
}
