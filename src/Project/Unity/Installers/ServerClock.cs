using System;
using System.Collections;

// The server clock: the server's current time and the session key, told to their listeners as they arrive; and work
// run on the main thread's next frame.
internal sealed class ServerClock
{
	/// <summary>
	/// 0 until the first server time arrives.
	/// </summary>
	uint _time;
	Action<uint> _onTime = delegate { };
	Action _onTimeChanged = delegate { };
	Action<string> _onSessionKey = delegate { };

	public void AddTimeListener(Action<uint> listener)
	{
		_onTime += listener;
	}

	public void RemoveTimeListener(Action<uint> listener)
	{
		_onTime -= listener;
	}

	public void AddTimeChangedListener(Action listener)
	{
		_onTimeChanged += listener;
	}

	public void RemoveTimeChangedListener(Action listener)
	{
		_onTimeChanged -= listener;
	}

	public void AddSessionKeyListener(Action<string> listener)
	{
		_onSessionKey += listener;
	}

	public void RemoveSessionKeyListener(Action<string> listener)
	{
		_onSessionKey -= listener;
	}

	public uint GetTime()
	{
		return _time;
	}

	// The server's time arrived: it is kept, and both kinds of time listener are told.
	public void OnServerTime(uint time)
	{
		// The time is stored before the listeners run, so a time-changed listener reading GetTime
		// sees the new value.
		_time = time;
		_onTimeChanged();
		_onTime(time);
	}

	// Runs the action on the next frame.
	public void RunNextFrame(Action action)
	{
		// The action runs on the iterator's first step; TaskRunner decides when that step happens.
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
