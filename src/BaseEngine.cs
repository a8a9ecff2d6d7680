using System.Collections.Generic;

// An engine that sets weapons up from the weapon stats the server sent, looked up by item id.
internal abstract class BaseEngine
{
	/// <summary>
	/// Read from FriendListState on every access, so it is whatever was cached there last.
	/// </summary>
	protected IDictionary<int, WeaponStatsData> WeaponStats
	{
		get { return FriendListState.CachedWeaponStats; }
	}
}
