namespace Authentication
{
	// The player who logged in.
	internal sealed class User
	{
		static User instance;
		public string Username;

		public static User Instance()
		{
			if (instance == null)
				instance = new User();
			return instance;
		}
	}
}
