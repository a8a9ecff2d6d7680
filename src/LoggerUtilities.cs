using System.Collections.Generic;

internal static class LoggerUtilities
{
	// Logs an error for the remote log, keeping the exception text each message came with.
	public static void LogErrorRemotely(string message, string exceptionMessage, Dictionary<string, string> exceptionMessages)
	{
		exceptionMessages[message] = exceptionMessage;
		Utility.Console.LogError("[remote] " + message + (string.IsNullOrEmpty(exceptionMessage) ? "" : " " + exceptionMessage), false);
	}
}
