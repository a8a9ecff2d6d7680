using System;

// The match clock: the match time, told to its listeners as it arrives from the server.
internal sealed class avf
{
	Action<uint> _onMatchTime = delegate { };

	public void __n478a92ee2d213e6d8f5a843b(Action<uint> listener)
	{
		_onMatchTime += listener;
	}

	public void __n779adbcfc683661cb77aaf58(Action<uint> listener)
	{
		_onMatchTime -= listener;
	}

	public void OnMatchTime(uint time)
	{
		_onMatchTime(time);
	}
}
