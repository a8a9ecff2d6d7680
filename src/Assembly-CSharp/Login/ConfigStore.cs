using UnityEngine;

// The connection settings the game keeps between runs (in PlayerPrefs); the store exists once a region was stored in it.
internal static class ConfigStore
{
	public static bool HasSingleton()
	{
		return PlayerPrefs.HasKey(PhotonRegionsManager.BEST_INITIALCONNECT_REGION_KEY);
	}

	public static bool TryGetLastKnownRegion(string key, out string region)
	{
		region = PlayerPrefs.GetString(key);
		// GetString gives an empty string for a missing key, so missing and empty both return
		// false.
		return region.Length > 0;
	}
}

// The Photon regions the game connects to.
internal static class PhotonRegionsManager
{
	public const string BEST_INITIALCONNECT_REGION_KEY = "BestInitialConnectRegion";
	public const string SOUTH_AMERICA_TOURNAMENT = "sa-tournament";
}
