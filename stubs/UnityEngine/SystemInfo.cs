// Stand-in for UnityEngine's SystemInfo, Screen, Resolution, QualitySettings and LogType: this machine's values; no graphics device, one 1024x768 display mode.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine.Rendering
{
	public enum GraphicsDeviceType { Null = 4 }
}

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public static class SystemInfo
	{
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
		public static string processorType
		{
			get
			{
				string line = File.Exists("/proc/cpuinfo") ? File.ReadLines("/proc/cpuinfo").FirstOrDefault(l => l.StartsWith("model name")) : null;
				return line != null ? line.Substring(line.IndexOf(':') + 1).Trim() : Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? RuntimeInformation.ProcessArchitecture.ToString();
			}
		}
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		// No graphics device: the values Unity reports when it runs without one.
		public static int graphicsShaderLevel { get { return 0; } }
		public static string graphicsDeviceName { get { return "Null Device"; } }
		public static Rendering.GraphicsDeviceType graphicsDeviceType { get { return Rendering.GraphicsDeviceType.Null; } }
		public static int graphicsDeviceID { get { return 0; } }
	}
	public struct Resolution
	{
		public int width, height, refreshRate;
	}
	public static class Screen
	{
		public static Resolution currentResolution { get; } = new Resolution { width = 1024, height = 768, refreshRate = 60 };
		public static Resolution[] resolutions { get { return new[] { currentResolution }; } }
		public static int width { get; private set; } = currentResolution.width;
		public static int height { get; private set; } = currentResolution.height;
		/// <summary>
		/// Only the size is stored here. The fullscreen argument is ignored, and currentResolution
		/// and resolutions keep 1024x768.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
	public static class QualitySettings
	{
		public static string[] names { get; } = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int level = 5;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = System.Math.Clamp(index, 0, names.Length - 1); }
	}
}
