// A game mode flag to set: its name, the mode it belongs to and its value.
internal sealed class GameModeRequest
{
	public readonly string Name;
	public readonly bool IsEnabled;
	public readonly GameModeType GameMode;
	public readonly bool Value;

	public GameModeRequest(string name, bool isEnabled, GameModeType gameMode, bool value)
	{
		Name = name;
		IsEnabled = isEnabled;
		GameMode = gameMode;
		Value = value;
	}
}
