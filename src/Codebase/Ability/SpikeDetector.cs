using System.Collections.Generic;
using UnityEngine;

internal static class SpikeDetector
{
    public static bool CanProceed()
    {
        if (isUpdating())
        {
            return false;
        }

        if (throttleExecution)
        {
            lastFrameMillis.Clear();
            throttleExecution = false;
        }

        if (hasSpike())
        {
            throttleNextFrame();
            return false;
        }

        return true;
    }

    private static void throttleNextFrame()
    {
        throttlingCount++;
        LAST_EXPLICIT_THROTTLE = Time.realtimeSinceStartup;
        throttleExecution = true;
    }

    private static bool isUpdating()
    {
        return Time.realtimeSinceStartup - LAST_EXPLICIT_THROTTLE < 10f * throttlingCount;
    }

    private static bool hasSpike()
    {
        bool spike = false;
        lastFrameMillis.Add(Time.realtimeSinceStartup);

        if (lastFrameMillis.Count >= NUMBER_OF_SAMPLES)
        {
            if (lastFrameMillis[3] - lastFrameMillis[0] <= MAX_SAMPLE_TIME)
            {
                spike = true;
            }
            lastFrameMillis.RemoveAt(0);
        }

        return spike;
    }

    private static List<float> lastFrameMillis = new List<float>();
    private static int throttlingCount = 0;
    private static float LAST_EXPLICIT_THROTTLE = 0f;
    private static bool throttleExecution = false;
    private const int NUMBER_OF_SAMPLES = 4;
    private const float MAX_SAMPLE_TIME = 4f;
}
