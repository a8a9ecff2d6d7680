// The game mode the game service is in.
internal sealed class GameModeData
{
	public GameModeType gameMode;
}
