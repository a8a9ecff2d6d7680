using System;
using UnityEngine;

// The main menu's object: shown and hidden as a whole.
internal class ConfigProvider : MonoBehaviour
{
	// The player preference that turns off refreshing on data changes.
	public static string GetSkipRefreshPreferenceKey()
	{
		return "SkipDataChangeRefresh";
	}

	// Whether battle events (damage, deaths, equipment) tell when data may be refreshed (client_config).
	public static bool IsRefreshOnBattleEventsEnabled()
	{
		bool enabled;
		// The bool result of TryGetItem is not checked; whatever it leaves in enabled is returned.
		CoroutineUtility.TryGetItem("RefreshOnBattleEvents", out enabled);
		return enabled;
	}

	// The maps of the practice games; they take turns, one a day.
	public string[] maps;

	public string ResolveCurrentTimeMap()
	{
		// DayOfYear runs from 1 to 366 in UTC, so the map changes at UTC midnight. With 3 maps,
		// day 40 gives index 1. An empty array throws DivideByZeroException.
		return maps[DateTime.UtcNow.DayOfYear % maps.Length];
	}

	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}
}
