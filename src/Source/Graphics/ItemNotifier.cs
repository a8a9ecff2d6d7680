using System;
using System.Collections.Generic;
using Svelto.Ticker;

// Runs the actions scheduled for the UI on the next tick, or at once on RunScheduledNow.
internal sealed class ItemNotifier : ITickable
{
    readonly List<Action> _scheduled = new List<Action>();

    public void Schedule(Action action)
    {
        _scheduled.Add(action);
    }

    public void RunScheduledNow()
    {
        // A zero delta, since Tick does not read it.
        Tick(0f);
    }

    public void Tick(float deltaSec)
    {
        // Copies and clears before running. Actions scheduled during the run wait for the next
        // tick. If one action throws, the rest of this batch is lost.
        Action[] due = _scheduled.ToArray();
        _scheduled.Clear();
        foreach (Action action in due)
        {
            action();
        }
    }
}
