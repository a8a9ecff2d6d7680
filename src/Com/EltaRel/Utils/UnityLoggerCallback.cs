/*
 * Hooks OnLog to Application.logMessageReceived when the first logger is added, and unhooks it
 * once removing leaves none.
 */
using System;
using System.Threading;
using UnityEngine;

namespace Com.EltaRel.Utils
{
	// Hands every message Unity logs to the registered loggers, with the main thread.
	internal static class UnityLoggerCallback
	{
		static Action<string, string, LogType, Thread> loggers;

		public static void AddLogger(Action<string, string, LogType, Thread> logger)
		{
			// The check runs before the += so OnLog is hooked once, as the list goes from none to
			// one.
			if (loggers == null)
				Application.logMessageReceived += OnLog;
			loggers += logger;
		}

		public static void RemoveLogger(Action<string, string, LogType, Thread> logger)
		{
			loggers -= logger;
			if (loggers == null)
				Application.logMessageReceived -= OnLog;
		}

		static void OnLog(string condition, string stackTrace, LogType type)
		{
			// The thread passed is the one Init recorded, not the thread that logged; it is null
			// if Init never ran.
			loggers(condition, stackTrace, type, MainThreadCaller.MainThread);
		}
	}
}
