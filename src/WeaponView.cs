using UnityEngine;

// How a weapon's shells burst near their targets (aeroflak): proximity damage, radii and the height they keep off the ground.
internal sealed class WeaponView : MonoBehaviour
{
	public float proximityDamage;
	public float damageRadius;
	public float explosionRadius;
	public float groundClearance;

	public void __n74c6dd18abf1a3ae2eafde0f(float value) { proximityDamage = value; }

	public void __n4dbd776ef55bf424f7f849b2(float value) { damageRadius = value; }

	public void __nb2f952723ad8987d007f6787(float value) { explosionRadius = value; }

	public void __nbec8e918246e65334ffec2d5(float value) { groundClearance = value; }
}
