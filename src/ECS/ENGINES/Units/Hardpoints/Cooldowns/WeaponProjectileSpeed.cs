using UnityEngine;

// The speed a weapon's projectiles leave the barrel at.
internal sealed class WeaponProjectileSpeed : MonoBehaviour
{
	public float projectileSpeed;

	/// <summary>
	/// Assigns as given; zero or negative speeds are not rejected.
	/// </summary>
	public void SetProjectileSpeed(float value) { projectileSpeed = value; }
}
