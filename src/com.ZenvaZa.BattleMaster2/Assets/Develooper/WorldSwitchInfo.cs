// The world the game is switching to: the match a mode command asked for.
internal sealed class WorldSwitchInfo
{
	private MatchParameters _match;

	public void SwitchTo(MatchParameters match)
	{
		_match = match;
	}

	public MatchParameters GetMatch()
	{
		return _match;
	}
}
