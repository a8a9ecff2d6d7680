using System;
using System.Collections;

// The server clock: the server's current time and the session key, told to their listeners as they arrive; and work
// run on the main thread's next frame.
internal sealed class dmn
{
	uint _time;
	Action<uint> _onTime = delegate { };
	Action _onTimeChanged = delegate { };
	Action<string> _onSessionKey = delegate { };

	public void ajzg(Action<uint> listener)
	{
		_onTime += listener;
	}

	public void ajzh(Action<uint> listener)
	{
		_onTime -= listener;
	}

	public void ajzk(Action listener)
	{
		_onTimeChanged += listener;
	}

	public void ajzl(Action listener)
	{
		_onTimeChanged -= listener;
	}

	public void akcl(Action<string> listener)
	{
		_onSessionKey += listener;
	}

	public void akcm(Action<string> listener)
	{
		_onSessionKey -= listener;
	}

	public uint akbz()
	{
		return _time;
	}

	// The server's time arrived: it is kept, and both kinds of time listener are told.
	public void OnServerTime(uint time)
	{
		_time = time;
		_onTimeChanged();
		_onTime(time);
	}

	// Runs the action on the next frame.
	public void akdh(Action action)
	{
		TaskRunner.Instance.Run(NextFrame(action));
	}

	static IEnumerator NextFrame(Action action)
	{
		action();
		yield break;
	}

	public void OnSessionKey(string key)
	{
		_onSessionKey(key);
	}
}
