using UnityEngine;

// The speed a weapon's projectiles leave the barrel at.
internal sealed class brn : MonoBehaviour
{
	public float projectileSpeed;

	public void __n52341c728fd674d18010b9e8(float value) { projectileSpeed = value; }
}
