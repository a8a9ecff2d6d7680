using System;

// The game-server session of a battle: host name, room id, map name, game mode, start time and network settings
// (ServerSessionInfo reads the first three as the session token, port and address).
internal sealed class BattleSessionInfo
{
	public readonly string HostName;
	public readonly int RoomId;
	public readonly string MapName;
	public readonly GameModeType GameMode;
	public readonly DateTime StartTime;
	public readonly NetworkConfig NetworkSettings;

	/// <summary>
	/// Values are kept as given. Nothing is checked, so a null host or map name is stored.
	/// </summary>
	public BattleSessionInfo(string hostName, int roomId, string mapName, GameModeType gameMode, DateTime startTime, NetworkConfig networkSettings)
	{
		HostName = hostName;
		RoomId = roomId;
		MapName = mapName;
		GameMode = gameMode;
		StartTime = startTime;
		NetworkSettings = networkSettings;
	}
}
