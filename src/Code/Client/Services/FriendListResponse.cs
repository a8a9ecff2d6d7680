using System.Collections.Generic;

// The friends and the pending friend requests of the player, and the members of the player's platoon (the player too).
internal sealed class FriendListResponse
{
	readonly string[] friends;
	readonly string[] pendingRequests;
	readonly List<PartyStatus> members;

	public FriendListResponse(string[] friends, string[] pendingRequests, params PartyStatus[] members)
	{
		this.friends = friends;
		this.pendingRequests = pendingRequests;
		this.members = new List<PartyStatus>(members);
	}

	public FriendListResponse(params PartyStatus[] members)
	{
		this.members = new List<PartyStatus>(members);
	}

	public string[] GetFriends()
	{
		return friends;
	}

	public string[] GetPendingRequests()
	{
		return pendingRequests;
	}

	public PartyStatus[] GetMembers()
	{
		return members.ToArray();
	}

	public PartyStatus GetMember(string name)
	{
		return members.Find(member => member.displayName == name);
	}

	public bool IsInPlatoon()
	{
		return members.Count > 0;
	}

	public int GetPartySize()
	{
		return members.Count;
	}

	public bool IsInParty(string name)
	{
		return GetMember(name) != null;
	}

	// Only the platoon's leader (its first member) invites; a player in no platoon starts one.
	public bool CanInvite()
	{
		return members.Count == 0 || members[0].displayName == Authentication.User.Instance().Username;
	}

	public void RemoveMemberByName(string name)
	{
		members.Remove(GetMember(name));
	}

	public void SetMemberStatus(string name, PartyStatus.PlatoonMemberState state)
	{
		GetMember(name).state = state;
	}

	public object Clone()
	{
		FriendListResponse clone = new FriendListResponse(friends, pendingRequests);
		foreach (PartyStatus member in members)
			clone.members.Add(new PartyStatus { displayName = member.displayName, state = member.state });
		return clone;
	}
}
