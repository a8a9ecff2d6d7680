// Stand-in for NGUI's EventDelegate: a callback in a widget's event list (onClick, onSubmit, onChange), run when the widget fires the list.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback mCallback;
	public EventDelegate(Callback call) { mCallback = call; }
	public static void Execute(List<EventDelegate> list)
	{
		// Unlike NGUI, which skips a null list, a null list throws here.
		foreach (EventDelegate d in list.ToArray()) d.mCallback();
	}
}
