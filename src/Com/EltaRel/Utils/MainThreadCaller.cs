using System.Threading;

namespace Com.EltaRel.Utils
{
	// Knows the main thread, which Init (called at start-up, on it) records.
	internal static class MainThreadCaller
	{
		public static Thread MainThread { get; private set; }

		public static void Init()
		{
			MainThread = Thread.CurrentThread;
		}
	}
}
