using System;
using System.Collections.Generic;

internal enum WorldSwitchMode
{
	Mothership,
	SimulationSP,
	SimulationMP
}

// The world the game is switching to: the match a mode command asked for, single- or multiplayer, or the garage.
// Switching tells the listeners the new mode, then runs what they asked to be done before the world changes.
internal sealed class WorldSwitchInfo
{
	private MatchParameters _match;

	private Action<WorldSwitchMode> _onSwitching = delegate { };

	private readonly List<Action> _beforeSwitch = new List<Action>();

	/// <summary>
	/// Listeners see the new mode first so they can queue actions. The queue then runs once and is
	/// cleared, so every action must be queued again for the next switch.
	/// </summary>
	public void SwitchTo(MatchParameters match)
	{
		_match = match;
		_onSwitching(GetMode());
		foreach (Action action in _beforeSwitch)
			action();
		_beforeSwitch.Clear();
	}

	public void AddSwitchListener(Action<WorldSwitchMode> listener)
	{
		_onSwitching += listener;
	}

	public void RemoveSwitchListener(Action<WorldSwitchMode> listener)
	{
		_onSwitching -= listener;
	}

	public List<Action> GetBeforeSwitchActions()
	{
		return _beforeSwitch;
	}

	public MatchParameters GetMatch()
	{
		return _match;
	}

	public WorldSwitchMode GetMode()
	{
		// No match means the garage.
		if (_match == null)
			return WorldSwitchMode.Mothership;
		return _match.IsMultiplayer() ? WorldSwitchMode.SimulationMP : WorldSwitchMode.SimulationSP;
	}
}
