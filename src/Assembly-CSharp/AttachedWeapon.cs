using UnityEngine;

// A team's base: the team it belongs to and the spawning points under it.
internal sealed class AttachedWeapon : MonoBehaviour
{
	public int teamId;

	public int GetTeamId()
	{
		return teamId;
	}

	public SpawningPoint[] GetSpawningPoints()
	{
		return GetComponentsInChildren<SpawningPoint>();
	}
}
