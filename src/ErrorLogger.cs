using System.Collections.Generic;

// Errors the game reports to its remote log, with the stack trace and data they came with.
internal static class ErrorLogger
{
	private static readonly Dictionary<string, string> _reported = new Dictionary<string, string>();

	public static void Log(string title, string message, string stackTrace, Dictionary<string, string> data)
	{
		LoggerUtilities.LogErrorRemotely(title + ": " + message, stackTrace, data ?? _reported);
	}
}
