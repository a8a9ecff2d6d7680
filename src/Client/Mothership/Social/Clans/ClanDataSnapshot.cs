/*
 * Turns a social server reply into a clan snapshot. Parse builds ClanInfo from parameters 31, 32
 * and 34, and ParseMembers reads the member arrays at the same index.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer;

// A clan as the social server sends it: its info and its members (parallel arrays of name, role, status, party and online flags).
internal sealed class ClanDataSnapshot
{
	public readonly ClanInfo Clan;
	public readonly ClanMember[] MemberEntries;

	public ClanDataSnapshot(ClanInfo clan, ClanMember[] memberEntries)
	{
		Clan = clan;
		MemberEntries = memberEntries;
	}

	public static ClanDataSnapshot Parse(OperationResponse response)
	{
		// A reply without parameter 31 yields null, which callers treat as no clan.
		if (!response.Parameters.ContainsKey(31))
			return null;
		ClanMember[] members = ParseMembers(response.Parameters);
		ClanInfo info = new ClanInfo((string)response.Parameters[31], (string)response.Parameters[32], (ClanType)(int)response.Parameters[34], members.Length);
		return new ClanDataSnapshot(info, members);
	}

	public static ClanMember[] ParseMembers(Dictionary<byte, object> parameters)
	{
		string[] names = (string[])parameters[35];
		int[] roles = (int[])parameters[36];
		int[] statuses = (int[])parameters[37];
		bool[] inParty = (bool[])parameters[38];
		bool[] online = (bool[])parameters[39];
		// The name array's length sets the member count, and ClanInfo's member count is this same
		// length.
		ClanMember[] members = new ClanMember[names.Length];
		for (int i = 0; i < names.Length; i++)
			members[i] = new ClanMember(names[i], (ClanRole)roles[i], (ClanMemberStatus)statuses[i], inParty[i], online[i]);
		return members;
	}
}
