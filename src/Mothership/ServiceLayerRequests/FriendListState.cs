using System.Collections.Generic;
using ExitGames.Client.Photon;

// What the game's service requests keep of the server's answers for the whole session, so that asking again sends nothing.
internal static class FriendListState
{
	public static CommunityData cricketMatchScore;
	public static Dictionary<int, WeaponStatsData> CachedWeaponStats;
	public static StatsSnapshot CachedStats;
	public static Dictionary<string, Hashtable> CachedStatsData;
	public static Dictionary<uint, CubeRarityData> CachedCubeRarities;
	public static List<CrateData> CachedCrates;
	public static InventoryData CachedInventory;
	public static Dictionary<CubeTypeID, uint> CubeCounts;
	/// <summary>
	/// Nullable so that null means not fetched yet, distinct from a fetched false or zero.
	/// </summary>
	public static int? CachedIntValue;
	public static float? CachedProgress;
	public static Dictionary<string, Hashtable> CachedProgressData;
	/// <summary>
	/// Unlike the other fields this is created up front and, being readonly, never replaced, so it
	/// is never null.
	/// </summary>
	public static readonly Dictionary<uint, SlotState> SlotStates = new Dictionary<uint, SlotState>();
	public static HashSet<string> CachedFriendNames;
	public static bool? CachedWhisperFlag;
	public static bool? CachedMuteAllFlag;
	public static bool? CachedLocalChatFlag;
}
