/*
 * Counts down from a given number of seconds by wall-clock time. It fires an expired callback when
 * the count reaches zero and a tick callback when the remaining whole seconds change. Tick must be
 * called repeatedly after StartWithSeconds. Adding and removing listeners is synchronized on the
 * instance.
 */
using System;
using System.Runtime.CompilerServices;

internal class CountdownTimer
{
    private bool isRunning;
    private bool wasFinished;
    private double remainingSeconds = double.MaxValue;
    private int lastWholeSeconds;
    private DateTime lastTickTime;
    private Action onExpired = delegate { };
    private Action<int> onTick = delegate { };

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddExpiredListener(Action listener)
    {
        onExpired += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveExpiredListener(Action listener)
    {
        onExpired -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddTickListener(Action<int> listener)
    {
        onTick += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveTickListener(Action<int> listener)
    {
        onTick -= listener;
    }

    public void StartWithSeconds(double seconds)
    {
        remainingSeconds = seconds;
        lastTickTime = DateTime.UtcNow;
        isRunning = true;
        var finished = IsFinished();
        if (finished != wasFinished)
        {
            wasFinished = finished;
            if (finished)
                onExpired();
        }
    }

    public bool IsFinished()
    {
        return remainingSeconds <= 0.0 && isRunning;
    }

    public void Tick(float deltaTime)
    {
        if (!isRunning) return;
        var utcNow = DateTime.UtcNow;
        // The deltaTime argument is ignored; elapsed time comes from the clock since the previous
        // Tick or start.
        var elapsedSeconds = Convert.ToSingle((utcNow - lastTickTime).TotalSeconds);
        lastTickTime = utcNow;
        if (remainingSeconds > 0.0)
            remainingSeconds -= elapsedSeconds;
        var finished = IsFinished();
        if (finished != wasFinished)
        {
            wasFinished = finished;
            // Inside Tick the state can only move to finished, so this reports expiry once per
            // start.
            onExpired();
        }

        var wholeSeconds = GetRemainingWholeSeconds();
        // A tick fires only when the ceiling changes, for example from 3 at 2.4 s to 2 at 2.0 s. A
        // stored 0 never blocks, so at zero or below (where -0.1 rounds up to 0) the tick fires on
        // every call.
        if (wholeSeconds == lastWholeSeconds && lastWholeSeconds != 0) return;
        lastWholeSeconds = wholeSeconds;
        onTick(lastWholeSeconds);
    }

    private int GetRemainingWholeSeconds()
    {
        return (int) Math.Ceiling(remainingSeconds);
    }
}
