using System.Collections.ObjectModel;

// A friend invitation received: who sent it, and the friend list that now holds it.
internal sealed class FriendInviteData
{
	public readonly string Name;
	/// <summary>
	/// The read-only view still reflects later changes to the list it wraps.
	/// </summary>
	public readonly ReadOnlyCollection<Friend> Friends;

	public FriendInviteData(string name, ReadOnlyCollection<Friend> friends)
	{
		Name = name;
		Friends = friends;
	}
}
