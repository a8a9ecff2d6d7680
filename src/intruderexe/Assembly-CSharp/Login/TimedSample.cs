using System;

// A sample of the player's reviews as the web services answer it (ReviewIdRequest).
sealed class TimedSample
{
    public readonly float    Amount;
    public readonly uint     Level;
    public readonly float    Rate;
    public readonly float    Threshold;
    public readonly uint     Count;
    public readonly DateTime Timestamp;

    public TimedSample(float amount, uint level, float rate, float threshold, uint count, DateTime timestamp)
    {
        Amount    = amount;
        Level     = level;
        Rate      = rate;
        Threshold = threshold;
        Count     = count;
        Timestamp = timestamp;
    }
}
