// Whether the player may enter a game mode: yes, not yet (level too low), or not while in a platoon.
internal enum GameModeAvailabilityState
{
	Available,
	/// <summary>
	/// The player's level is below 5.
	/// </summary>
	Locked,
	PlatoonLocked
}
