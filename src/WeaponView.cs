using UnityEngine;

// How a weapon's shells burst near their targets (aeroflak): proximity damage, radii and the height they keep off the ground.
internal sealed class WeaponView : MonoBehaviour
{
	public float proximityDamage;
	public float damageRadius;
	public float explosionRadius;
	public float groundClearance;

	/// <summary>
	/// The setters store values as given; nothing here clamps radii or clearance.
	/// </summary>
	public void SetProximityDamage(float value) { proximityDamage = value; }

	public void SetDamageRadius(float value) { damageRadius = value; }

	public void SetExplosionRadius(float value) { explosionRadius = value; }

	public void SetGroundClearance(float value) { groundClearance = value; }
}
