using System;

// The game-server session of a battle: host name, room id, map name, game mode, start time and network settings
// (ServerSessionInfo reads the first three as the session token, port and address).
internal sealed class BattleSessionInfo
{
	public readonly string zze;
	public readonly int zzf;
	public readonly string zzg;
	public readonly GameModeType GameMode;
	public readonly DateTime zzi;
	public readonly NetworkConfig zzj;

	public BattleSessionInfo(string hostName, int roomId, string mapName, GameModeType gameMode, DateTime startTime, NetworkConfig networkSettings)
	{
		zze = hostName;
		zzf = roomId;
		zzg = mapName;
		GameMode = gameMode;
		zzi = startTime;
		zzj = networkSettings;
	}
}
