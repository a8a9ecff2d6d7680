internal sealed class MatchParameters
{
	public MatchParameters(string level, bool MPLevel)
	{
		this.SetName(level);
		this.SetIsEnabled(MPLevel);
		this.SetIsHidden(false);
	}

	public MatchParameters(string level, bool MPLevel, GameModeType gameMode)
	{
		this.SetName(level);
		this.SetIsEnabled(MPLevel);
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

	public bool IsEnabled()
	{
		return this._isOnline;
	}

	private void SetIsEnabled(bool isOnline)
	{
		this._isOnline = isOnline;
	}

	public GameModeType GetGameMode()
	{
		return this._gameMode;
	}

	private void SetGameMode(GameModeType gameMode)
	{
		this._gameMode = gameMode;
	}

	public bool IsHidden()
	{
		return this._isTutorial;
	}

	private void SetIsHidden(bool isTutorial)
	{
		this._isTutorial = isTutorial;
	}

	private string _level;

	private bool _isOnline;

	private GameModeType _gameMode;

	private bool _isTutorial;
}
