internal enum WorldSwitchMode
{
	Mothership,
	SimulationSP,
	SimulationMP
}

// The world the game is switching to: the match a mode command asked for, single- or multiplayer, or the garage.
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

	public WorldSwitchMode GetMode()
	{
		if (_match == null)
			return WorldSwitchMode.Mothership;
		return _match.IsEnabled() ? WorldSwitchMode.SimulationMP : WorldSwitchMode.SimulationSP;
	}
}
