// A member of a clan: the name, the rank, whether the membership is accepted, and whether the member is online or in a party.
internal sealed class ClanMember
{
	public readonly string Name;
	readonly ClanRole role;
	readonly ClanMemberStatus status;
	readonly bool inParty;
	public readonly bool IsOnline;

	/// <summary>
	/// All fields are fixed here; a change of rank, status or presence needs a new ClanMember.
	/// </summary>
	public ClanMember(string name, ClanRole role, ClanMemberStatus status, bool inParty, bool isOnline)
	{
		Name = name;
		this.role = role;
		this.status = status;
		this.inParty = inParty;
		IsOnline = isOnline;
	}

	public ClanRole GetRole()
	{
		return role;
	}

	public ClanMemberStatus GetStatus()
	{
		return status;
	}

	public bool IsInParty()
	{
		return inParty;
	}
}

internal enum ClanRole
{
	Leader,
	Officer,
	Member
}

internal enum ClanMemberStatus
{
	Accepted,
	Pending
}
