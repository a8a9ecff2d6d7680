using System.Collections.Generic;
using SocialServiceLayer;

// The social data the client keeps for the session: its clan, the clan's members, the server settings, the current party,
// the friends, and the platoon invitation waiting for an answer.
internal static class FriendsList
{
	public static ClanInfo mPlayerClanInfo;
	public static Dictionary<string, object> serverSettings;
	public static readonly Dictionary<string, ClanMember> Members = new Dictionary<string, ClanMember>();
	public static ClanLogoAtlas clanLogos;
	public static FriendListResponse currentPlatoon = new FriendListResponse();
	public static List<Friend> friends = new List<Friend>();
	public static object pendingPlatoonInvite;

	// The player's clan's members, as the clan was loaded or last changed.
	public static void SetMembers(ClanMember[] members)
	{
		// Cleared first, so members who left do not stay.
		Members.Clear();
		foreach (ClanMember member in members)
			Members[member.Name] = member;
	}
}
