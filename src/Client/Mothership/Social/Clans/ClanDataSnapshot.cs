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
		if (!response.Parameters.ContainsKey(31))
			return null;
		string[] names = (string[])response.Parameters[35];
		int[] roles = (int[])response.Parameters[36];
		int[] statuses = (int[])response.Parameters[37];
		bool[] inParty = (bool[])response.Parameters[38];
		bool[] online = (bool[])response.Parameters[39];
		ClanMember[] members = new ClanMember[names.Length];
		for (int i = 0; i < names.Length; i++)
			members[i] = new ClanMember(names[i], (ClanRole)roles[i], (ClanMemberStatus)statuses[i], inParty[i], online[i]);
		ClanInfo info = new ClanInfo((string)response.Parameters[31], (string)response.Parameters[32], (ClanType)(int)response.Parameters[34], names.Length);
		return new ClanDataSnapshot(info, members);
	}
}
