using System.Collections.Generic;

// The last saved screenshot, whether it is new, and the loaded friend ids.
internal static class FriendsData
{
	public static byte[] SavedData;
	public static bool IsSavedDataNew;
	/// <summary>
	/// Starts null, with no initializer, until something loads the ids.
	/// </summary>
	public static HashSet<uint> FriendIds;
}
