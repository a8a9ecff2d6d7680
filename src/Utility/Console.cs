using System;
using UnityEngine;

namespace Utility
{
	internal static class Console
	{
		// Set once the game has started, when its log goes on in batches.
		public static bool BatchLog;

		public static void Log(string message)
		{
			Debug.Log(message);
		}

		public static void LogWarning(string message)
		{
			Debug.LogWarning(message);
		}

		public static void LogError(string message, bool withStackTrace)
		{
			Debug.LogError(withStackTrace ? message + Environment.NewLine + Environment.StackTrace : message);
		}

		public static void LogException(Exception exception)
		{
			Debug.LogException(exception);
		}
	}
}
