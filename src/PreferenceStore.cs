using UnityEngine;

// The player's on/off preferences, kept in PlayerPrefs.
internal static class PreferenceStore
{
	public static bool IsOn(string key)
	{
		// A key that was never set reads as off. Only the stored value 1 reads as on.
		return PlayerPrefs.GetInt(key, 0) == 1;
	}
}
