using System;

// The health display's target: the entity whose health is followed; the player's level; and the network clock's sync
// time, told to its listeners.
internal class HealthService
{
	internal uint targetId;
	internal uint level;
	Action<uint> _onSyncTime = delegate { };

	public void Apply(uint id)
	{
		targetId = id;
	}

	public void __n7e451a00fa2599afc1945585(Action<uint> listener)
	{
		_onSyncTime += listener;
	}

	public void __n7e27bfad031d6e0a06ec8b6f(Action<uint> listener)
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
}
