using System.Collections.Generic;

// Errors the game reports to its remote log, with the stack trace and data they came with.
internal static class ErrorLogger
{
	private static readonly Dictionary<string, string> _reported = new Dictionary<string, string>();

	public static void Log(string title, string message, string stackTrace, Dictionary<string, string> data)
	{
		LoggerUtilities.LogErrorRemotely(title + ": " + message, stackTrace, data ?? _reported);
	}

	public static void LogError(string title, string message, string stackTrace, Dictionary<string, string> data)
	{
		Log(title, message, stackTrace, data);
	}

	// Logs whatever else is logged.
	public static void ForceLog(string type, string message, string description, Dictionary<string, string> data)
	{
		Log(type, message, description, data);
	}

	public static void Report(string title, string message, string stackTrace, Dictionary<string, string> data)
	{
		Log(title, message, stackTrace, data);
	}

	public static void tin(string title, string message, string stackTrace, Dictionary<string, string> data)
	{
		Log(title, message, stackTrace, data);
	}
}
