using System;

// The match clock: the match time, told to its listeners as it arrives from the server.
internal sealed class MatchClock
{
	/// <summary>
	/// Starts as an empty delegate, so OnMatchTime needs no null check.
	/// </summary>
	Action<uint> _onMatchTime = delegate { };

	public void AddMatchTimeListener(Action<uint> listener)
	{
		_onMatchTime += listener;
	}

	public void RemoveMatchTimeListener(Action<uint> listener)
	{
		_onMatchTime -= listener;
	}

	public void OnMatchTime(uint time)
	{
		_onMatchTime(time);
	}
}
