using System;

// The health display's target: the entity whose health is followed; the player's level; the network clock's sync time,
// told to its listeners; and the sessions played on this machine, counted as each main context starts.
internal class HealthService : Svelto.Context.IWaitForFrameworkInitialization
{
	internal uint targetId;
	internal uint level;
	/// <summary>
	/// It starts as an empty delegate, so OnSyncTime needs no null check even after every listener
	/// is removed.
	/// </summary>
	Action<uint> _onSyncTime = delegate { };

	public void Apply(uint id)
	{
		targetId = id;
	}

	public void AddSyncTimeListener(Action<uint> listener)
	{
		_onSyncTime += listener;
	}

	public void RemoveSyncTimeListener(Action<uint> listener)
	{
		_onSyncTime -= listener;
	}

	// The player's level.
	public uint GetLevel()
	{
		return level;
	}

	// A sync time arrived from the server.
	public void OnSyncTime(uint time)
	{
		_onSyncTime(time);
	}

	public void OnFrameworkInitialized()
	{
		// Kept in PlayerPrefs, so the count survives restarts. It goes up once per framework
		// initialisation.
		UnityEngine.PlayerPrefs.SetInt("SessionsPlayed", UnityEngine.PlayerPrefs.GetInt("SessionsPlayed", 0) + 1);
	}

	public uint GetSessionsPlayed()
	{
		return (uint)UnityEngine.PlayerPrefs.GetInt("SessionsPlayed", 0);
	}
}
