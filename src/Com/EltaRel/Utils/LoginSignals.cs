namespace Com.EltaRel.Utils
{
	// The signals the login scene's buttons send up to the Login behaviour.
	internal static class LoginSignals
	{
		public const string LOGIN_REQUEST = "LOGIN_REQUEST";
	}
}
