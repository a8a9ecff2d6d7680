namespace Com.EltaRel.Utils
{
	// Stops what the default task schedulers run when a scene that started them goes.
	internal static class ShutdownHandler
	{
		public static void StopAndCleanupAllDefaultSchedulers()
		{
			TaskRunner.Instance.StopDefaultSchedulerTasks();
		}
	}
}
