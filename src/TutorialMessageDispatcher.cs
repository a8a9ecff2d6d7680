using System;

// Tells the tutorial's dialog what to say, or to close.
internal sealed class TutorialMessageDispatcher
{
	/// <summary>
	/// Starts as an empty delegate, so Dispatch needs no null check, even with no subscribers or
	/// after every subscriber has left.
	/// </summary>
	private Action<TutorialMessageData> _subscribers = delegate { };

	public void Subscribe(Action<TutorialMessageData> subscriber)
	{
		_subscribers += subscriber;
	}

	public void Unsubscribe(Action<TutorialMessageData> subscriber)
	{
		_subscribers -= subscriber;
	}

	/// <summary>
	/// Each subscriber receives a copy of the struct, so none can change the caller's message.
	/// </summary>
	public void Dispatch(ref TutorialMessageData message)
	{
		_subscribers(message);
	}
}

// A tutorial dialog message: its text and how long it stays (seconds; 0 until replaced), or the dialog closing.
internal struct TutorialMessageData
{
	public readonly string message;
	public readonly float duration;
	public readonly bool hide;

	public TutorialMessageData(string message, float duration, bool hide)
	{
		this.message = message;
		this.duration = duration;
		this.hide = hide;
	}
}
