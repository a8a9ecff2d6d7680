using Svelto.IoC;

// The session of the game server the lobby sends the player to: applied when the lobby's battle entry arrives.
internal sealed class GameServerSessionInfo : ServerSessionInfo, IDependenciesInjectedListener
{
	[Inject] internal EnterBattleEventHandler BattleEntry { private get; set; }

	void IDependenciesInjectedListener.OnDependenciesInjected()
	{
		BattleEntry.Subscribe(new Provider(), OnBattleEntered, null);
	}

	void OnBattleEntered(BattleEnterInfo info)
	{
		ApplyData(info.Session);
	}
}
