using System.Collections.Generic;
using UnityEngine;

// Sets the graphics quality from the server's benchmark: the level measured for this graphics device; else the lowest level
// on a machine with less memory (MB) than the benchmark's low metric; else the level it has.
internal sealed class AutoQualityChooser
{
	public void CalculateQualityLevels(Dictionary<string, int> benchmarkGraphicsData, int benchmarkLowMetric)
	{
		int level;
		if (!benchmarkGraphicsData.TryGetValue(SystemInfo.graphicsDeviceName, out level))
			level = SystemInfo.systemMemorySize < benchmarkLowMetric ? 0 : QualitySettings.GetQualityLevel();
		QualitySettings.SetQualityLevel(level, true);
	}
}
