internal sealed partial class FriendListCommands
{
	// Where adding friends is limited to the whitelist the player is asked first; otherwise the friend is added at once.
	void EnforceWhitelist(bool whitelistOnly, string username)
	{
		if (whitelistOnly)
			ShowWhitelistNotOnDialog(username);
		else
			LookUpAndAddFriend(username);
	}
}
