/*
 * Handles the lobby's enter-battle event. It unpacks each player's table from the event parameters
 * into per-player data, avatar and clan maps, and gives party members a shared party index. It
 * writes the battle's room, battle id, map hash, game mode, network config and raw team and player
 * bytes into the static SessionState. It then wraps the collected maps read-only and broadcasts
 * one BattleEnterInfo. SessionState.KnownPlayerIds is replaced with a new set on every event, so
 * ids from an earlier battle do not carry over.
 */
using System.Collections.Generic;
using Svelto.DataStructures;
using LobbyServiceLayer.Photon;
using Authentication;
using SocialServiceLayer;
using Mothership;

using ExitGames.Client.Photon;

sealed class EnterBattleEventHandler : LobbyEventHandlerBase<BattleEnterInfo>, IBattleEventHandler, IEventHandler<BattleEnterInfo>, IRegisterable
{
    public EnterBattleEventHandler() 
    {}

    [System.Runtime.CompilerServices.SpecialName]
    public override LobbyEventCode GetEventCode()
    {
        return LobbyEventCode.EnterBattle;
    }

    protected override void HandleEvent(ExitGames.Client.Photon.EventData eventData)
    {
        ExitGames.Client.Photon.Hashtable playerTable;

        System.Collections.Generic.Dictionary<byte, object> parameters = eventData.Parameters;
        string playerName;
        string partyLeader;
        Hashtable[] creatureData = (Hashtable[])parameters[5];
        // Sized to the number of player tables. Add throws ArgumentException if two tables carry
        // the same player name, and so does avatarInfos.Add below.
        Dictionary<string, PlayerDataDependency> playersData = new Dictionary<string, PlayerDataDependency>(creatureData.Length);
        string roomName = (string)parameters[6];
        var battleId = (int)parameters[7]; 
        string hash = (string)parameters[8];

        GameModeType gameMode = (GameModeType)(int)parameters[1];

        SessionState.KnownPlayerIds = new HashSet<int>();
        List<string> partyLeaders = new List<string>();
        var avatarInfos = new Dictionary<string, AvatarInfo>();
        var battleClanInfo = new Dictionary<string, ClanInfo>();

        bool useDefaultAvatar;
        for (var i = 0; i < creatureData.Length; ++i)
        {
            playerTable = creatureData[i];
            playerName = playerTable[StringLookup.Get(-1237742237)].ToString();
            string displayName = playerTable[StringLookup.Get(-1237723948)].ToString();
            byte[] bytesHead = (byte[])playerTable[StringLookup.Get(-1237723964)];
            byte[] configData = (byte[])playerTable[StringLookup.Get(-1237723958)];
            partyLeader = playerTable[StringLookup.Get(-1237723910)].ToString();
            int playerId = System.Convert.ToInt32(playerTable[StringLookup.Get(-1237723928)]);
            bool flag = System.Convert.ToBoolean(playerTable[StringLookup.Get(-1237724141)]);
            int[] achievements = (int[])playerTable[StringLookup.Get(-1237724148)];
            string guildName = playerTable[StringLookup.Get(-1237724098)].ToString();
            int guildRank = System.Convert.ToInt32(playerTable[StringLookup.Get(-1237724116)]);

			// The avatar id is read only for a custom avatar. A player on the default avatar
			// always gets id 0, whatever the table holds.
			useDefaultAvatar = (bool)playerTable[StringLookup.Get(-1237742442)];
	        int avatarId;

	        if (useDefaultAvatar == false)
	        {
	            avatarId = (int)playerTable[StringLookup.Get(-1237742429)];
	        }
	        else
	        {
	            avatarId = 0;
	        }

            avatarInfos.Add(playerName,new AvatarInfo(useDefaultAvatar,avatarId));

			// The clan entry is optional. Players without it get no ClanInfo. The first clan name
			// seen for a name is kept, with an empty second field, ClanType.Closed and 1 filled
			// in.
			if (playerTable.ContainsKey(StringLookup.Get(-1237724074)))
			{
				string clanName = (string)playerTable [StringLookup.Get(-1237724074)];
				if (!battleClanInfo.ContainsKey (playerName))
				{
					battleClanInfo.Add (playerName, new ClanInfo (clanName, string.Empty, ClanType.Closed, 1));
				}
			}

            // 255 stays the party index when partyLeader is null or empty.
            byte partyIndex = 255;
            // Each distinct leader gets the position where it first appeared. For example, leaders
            // "A", "B", "A" give indexes 0, 1, 0. Convert.ToByte throws OverflowException once the
            // list passes 256 leaders.
            if (!string.IsNullOrEmpty(partyLeader))
            {
                int index = partyLeaders.IndexOf(partyLeader);
                if (index != -1)
                {
                    partyIndex = System.Convert.ToByte(index);
                }
                else
                {
                    partyLeaders.Add(partyLeader);
                    partyIndex = System.Convert.ToByte(partyLeaders.Count - 1);
                }
            }

            playersData.Add(playerName, new PlayerDataDependency(playerName, displayName, bytesHead, partyIndex, (uint)playerId, flag, guildName, guildRank, achievements, configData));

            if (!SessionState.KnownPlayerIds.Contains(playerId))
                SessionState.KnownPlayerIds.Add(playerId);

            // Comparing upper-cased names makes the match case-insensitive. The entry matching the
            // logged-in username sets LocalPlayerId.
            if (string.Equals(playerName.ToUpper(), Authentication.User.Instance().Username.ToUpper()))
                SessionState.LocalPlayerId = playerId;
        }

        // The start time is taken once and shared by SessionState and BattleSessionInfo, so both
        // report the same moment.
        SessionState.StartTime = System.DateTime.UtcNow;
        // playerTable is reused here for the network settings table in parameter 23.
        playerTable = (Hashtable)parameters[23];
        NetworkConfig networkConfig = new NetworkConfig(playerTable);
        SessionState.NetworkSettings = networkConfig;

        BattleSessionInfo battleInfo = new BattleSessionInfo(roomName, battleId, hash, gameMode, SessionState.StartTime,networkConfig);

        SessionState.HostName = roomName;
        SessionState.RoomId = battleId;
        SessionState.MapName = hash;
        SessionState.GameMode = gameMode;

        SessionState.TeamData = (byte[])parameters[10];
        SessionState.PlayerData = (byte[])parameters[9];

        SessionState.PlayerDependencies = new ReadOnlyDictionary<string, PlayerDataDependency>(playersData);

        SessionState.AvatarInfos = new ReadOnlyDictionary<string,AvatarInfo>(avatarInfos);
        SessionState.SetClanInfos(new ReadOnlyDictionary<string, ClanInfo>(battleClanInfo));
        // Broadcast runs only after every SessionState field is set, so listeners that read
        // SessionState see this battle's values.
        BattleEnterInfo enterInfo = new BattleEnterInfo(new ReadOnlyDictionary<string, PlayerDataDependency>(playersData), battleInfo,SessionState.AvatarInfos,SessionState.GetClanInfos());
        Broadcast(enterInfo);
    }
}
