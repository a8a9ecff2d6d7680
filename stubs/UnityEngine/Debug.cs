// Stand-in for UnityEngine's Debug: log messages to the console and to Application.logMessageReceived (an exception as "Type: message", as Unity logs it).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); Application.Log(message + "", "", LogType.Log); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); Application.Log(message + "", "", LogType.Warning); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); Application.Log(message + "", "", LogType.Error); }
		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine(exception);
			Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
		}
		// No renderer: a debug line has nowhere to be drawn.
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
