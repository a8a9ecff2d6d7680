namespace WebServices
{
	// The latest build the web services announced at login.
	internal static class BuildVersionTracker
	{
		public static NamedCount Latest;

		public static void Initialize(NamedCount latestBuild)
		{
			Latest = latestBuild;
		}
	}
}
