// Stand-in for UnityEngine's Application and RuntimePlatform: a desktop player; Quit (which sends OnApplicationQuit) and OpenURL are recorded in EngineHost.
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
	}
}
