/*
 * Rate-limits callers: CanProceed refuses when four consecutive checks fall within four seconds,
 * then blocks for ten seconds times the number of throttles so far, a count that never goes down.
 */
using System.Collections.Generic;
using UnityEngine;

internal static class SpikeDetector
{
    public static bool CanProceed()
    {
        if (isThrottled())
        {
            return false;
        }

        // Samples are cleared on the first check after a throttle ends, so calls from before the
        // throttle cannot trigger another one.
        if (clearSamples)
        {
            callTimes.Clear();
            clearSamples = false;
        }

        if (hasSpike())
        {
            startThrottle();
            return false;
        }

        return true;
    }

    private static void startThrottle()
    {
        throttlingCount++;
        lastThrottleTime = Time.realtimeSinceStartup;
        clearSamples = true;
    }

    private static bool isThrottled()
    {
        // Example: after the second throttle, calls are refused for 20 seconds from that
        // throttle's time.
        return Time.realtimeSinceStartup - lastThrottleTime < 10f * throttlingCount;
    }

    private static bool hasSpike()
    {
        bool spike = false;
        callTimes.Add(Time.realtimeSinceStartup);

        if (callTimes.Count >= NUMBER_OF_SAMPLES)
        {
            // With four samples, indexes 0 and 3 are the oldest and newest; the oldest is then
            // dropped to keep a sliding window.
            if (callTimes[3] - callTimes[0] <= MAX_SAMPLE_TIME)
            {
                spike = true;
            }
            callTimes.RemoveAt(0);
        }

        return spike;
    }

    private static List<float> callTimes = new List<float>();
    private static int throttlingCount = 0;
    private static float lastThrottleTime = 0f;
    private static bool clearSamples = false;
    private const int NUMBER_OF_SAMPLES = 4;
    private const float MAX_SAMPLE_TIME = 4f;
}
