using System.Collections.Generic;

namespace Authentication
{
	// The player who logged in: the account data the auth service answered, the client build shown with it, and the
	// e-mail address the player gave at login.
	internal sealed class User
	{
		static User instance;
		public string Username;
		public AvatarInfo Avatar;
		public string Color;
		public string Token;
		public bool Developer;
		public List<object> OutfitCosmeticIdData;
		public string UserBuildNo;
		public string Email;

		public static User Instance()
		{
			if (instance == null)
				instance = new User();
			return instance;
		}

		// A login attempt starts with no player.
		public static void ResetLoginFlow()
		{
			instance = null;
		}

		public static void Initialize(string username, string color, string token, bool developer, List<object> outfitCosmeticIdData)
		{
			User user = Instance();
			user.Username = username;
			user.Color = color;
			user.Token = token;
			user.Developer = developer;
			user.OutfitCosmeticIdData = outfitCosmeticIdData;
		}

		public static void SetUserBuildNo(string buildNo)
		{
			Instance().UserBuildNo = buildNo;
		}
	}
}
