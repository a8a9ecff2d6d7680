using System.Text;

internal enum FriendInviteStatus
{
	InvitePending
}

// A friend of the player; it crosses the social server's wire as its name.
internal sealed class Friend
{
	public readonly string Name;
	public FriendInviteStatus InviteStatus;
	public bool IsOnline;
	public string ClanName;
	AvatarInfo avatar;

	public Friend(string name)
	{
		Name = name;
	}

	public Friend(string name, FriendInviteStatus inviteStatus)
	{
		Name = name;
		InviteStatus = inviteStatus;
	}

	public void SetAvatar(AvatarInfo avatarInfo)
	{
		avatar = avatarInfo;
	}

	/// <summary>
	/// Only the name crosses. Invite status, online state, clan and avatar are lost on a round
	/// trip, and deserializing gives the enum's default status.
	/// </summary>
	public static byte[] Serialize(object friend)
	{
		// The cast throws InvalidCastException for anything that is not a Friend.
		return Encoding.UTF8.GetBytes(((Friend)friend).Name);
	}

	public static object Deserialize(byte[] data)
	{
		return new Friend(Encoding.UTF8.GetString(data));
	}
}
