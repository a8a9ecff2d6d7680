/*
 * Holds battle-session data in static fields shared by the whole process. Readers such as the
 * match-data request take whatever values were last assigned, so writers must fill them in first.
 */
using System;
using System.Collections.Generic;
using Svelto.DataStructures;

static class SessionState
{
    public static NetworkConfig NetworkSettings;
    public static ReadOnlyDictionary<string, PlayerDataDependency> PlayerDependencies;
    public static ReadOnlyDictionary<string, AvatarInfo> AvatarInfos;
    private static ReadOnlyDictionary<string, SocialServiceLayer.ClanInfo> clanInfos;
    public static string HostName = null;
    /// <summary>
    /// These are nullable so an unset room or mode stays null rather than zero, and callers that
    /// use .Value throw until they are assigned.
    /// </summary>
    public static int? RoomId = null;
    public static string MapName = null;
    public static GameModeType? GameMode = null;
    public static byte[] PlayerData = null;
    public static byte[] TeamData = null;
    public static int? LocalPlayerId = null;
    public static HashSet<int> KnownPlayerIds = null;
    /// <summary>
    /// Set in UTC when the type initializes, unless it is reassigned later.
    /// </summary>
    public static DateTime StartTime = DateTime.UtcNow;

    public static ReadOnlyDictionary<string, SocialServiceLayer.ClanInfo> GetClanInfos()
    {
        return clanInfos;
    }

    public static void SetClanInfos(ReadOnlyDictionary<string, SocialServiceLayer.ClanInfo> infos)
    {
        clanInfos = infos;
    }
}
