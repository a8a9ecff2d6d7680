using Svelto.DataStructures;
using SocialServiceLayer;

// What the lobby tells of the battle the player enters: its players, session, avatars and clans.
internal sealed class BattleEnterInfo
{
	public readonly ReadOnlyDictionary<string, PlayerDataDependency> Players;
	public readonly BattleSessionInfo Session;
	public readonly ReadOnlyDictionary<string, AvatarInfo> Avatars;
	public readonly ReadOnlyDictionary<string, ClanInfo> Clans;

	/// <summary>
	/// Fields are set once here. The dictionaries are the ones passed in, held by reference.
	/// </summary>
	public BattleEnterInfo(ReadOnlyDictionary<string, PlayerDataDependency> players, BattleSessionInfo session, ReadOnlyDictionary<string, AvatarInfo> avatars, ReadOnlyDictionary<string, ClanInfo> clans)
	{
		Players = players;
		Session = session;
		Avatars = avatars;
		Clans = clans;
	}
}
