// The friends and the pending friend requests of the player.
internal sealed class FriendListResponse
{
	readonly string[] friends;
	readonly string[] pendingRequests;

	public FriendListResponse(string[] friends, string[] pendingRequests)
	{
		this.friends = friends;
		this.pendingRequests = pendingRequests;
	}

	public string[] GetFriends()
	{
		return friends;
	}

	public string[] GetPendingRequests()
	{
		return pendingRequests;
	}
}
