/*
 * Single-player server event codes, numbered from one: a spawn error and an experience update.
 */
namespace SinglePlayerServiceLayer.Photon
{
	internal enum SinglePlayerEventCode
	{
		SpawnRobotError = 1,
		UpdateExperience = 2
	}
}
