/*
 * Inject keeps the clan map and returns this command, so Execute can then pass that map to
 * SessionState.SetClanInfos.
 */
using SocialServiceLayer;
using Svelto.Command;
using Svelto.DataStructures;

// Keeps each player's clan for the session.
internal sealed class SetClanPlayers : ICommand, IInjectableCommand<ReadOnlyDictionary<string, ClanInfo>>
{
	ReadOnlyDictionary<string, ClanInfo> clans;

	public ICommand Inject(ReadOnlyDictionary<string, ClanInfo> clanInfos)
	{
		clans = clanInfos;
		return this;
	}

	public void Execute()
	{
		SessionState.SetClanInfos(clans);
	}
}
