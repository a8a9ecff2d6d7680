// Stand-in for UnityEngine's Application, RuntimePlatform and AsyncOperation: a desktop player; Quit (which sends OnApplicationQuit),
// OpenURL and level loads are recorded in EngineHost; every Debug message goes to the logMessageReceived listeners.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, LinuxPlayer = 13 }
	public static class Application
	{
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static string unityVersion { get { return typeof(Application).Assembly.GetName().Version.ToString(); } }
		public static RuntimePlatform platform
		{
			get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
		}
		// A desktop player: not a web player, so it has no page URL.
		public static bool isWebPlayer { get { return false; } }
		public static string absoluteURL { get { return ""; } }
		public static void Quit() { EngineHost.QuitCount++; EngineHost.Call("OnApplicationQuit"); }
		public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); }
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		internal static void Log(string condition, string stackTrace, LogType type) { if (logMessageReceived != null) logMessageReceived(condition, stackTrace, type); }
		// The level loads at the end of the frame (see EngineHost.LevelRequested).
		public static AsyncOperation LoadLevelAsync(string levelName) { return EngineHost.RequestLevel(levelName, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return EngineHost.RequestLevel(levelName, true); }
	}
	public sealed class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}
}
