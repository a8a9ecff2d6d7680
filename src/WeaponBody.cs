/*
 * Holds one item's stats in public fields and exposes them through getter and setter pairs for the
 * several stat interfaces it implements, so that engines using different interfaces read and write
 * the same values. The descriptor dispatcher and the active dispatcher are each created on first
 * request and reused after that.
 */
using Svelto.ECS;
using Svelto.ECS.Legacy;
using UnityEngine;

// The stats of an item on a machine (a weapon or a module), as the stats engines set them from the server's weapon stats.
internal sealed class WeaponBody : MonoBehaviour, OwnerPart, InventoryRef, IStatsModifiers, IItemStats, IFloatProperty, IFloatHolder, IProjectileCount
{
	public int buffMaxStacks;
	public float buffDamagePerStack;
	public float buffStackExpireTime;
	public int damage;
	/// <summary>
	/// Fixed at five slots: index 0 is the protonium damage scale, 1 to 3 are the second to fourth
	/// modifiers, and 4 is the shield damage scale; the array is readonly, so it is never replaced.
	/// </summary>
	public readonly float[] modifiers = new float[5];
	public float cooldown;
	/// <summary>
	/// Null until SetGroupFireScales is called; the setter stores the caller's array reference, so
	/// later changes the caller makes to it show here.
	/// </summary>
	public float[] groupFireScales;
	public float manaCost;
	public float smartRotationCooldown;
	public float smartRotationExtraCooldownTime;
	public int smartRotationMaxStacks;
	public float countdownTime;
	public float stunTime;
	public float stunRadius;
	public float shieldLifetime;
	/// <summary>
	/// Defaults to one projectile per shot; the other numeric fields start at zero.
	/// </summary>
	public float projectilesPerShot = 1f;
	private Dispatcher<IItemStats, ItemDescriptor> _descriptorDispatcher;
	private DispatchOnChange<bool> _active;

	public float maxRange { get; set; }

	public float range { get; set; }

	public int GetDamage() { return damage; }

	public void SetDamage(int value) { damage = value; }

	public float GetProtoniumDamageScale() { return modifiers[0]; }

	public void SetProtoniumDamageScale(float value) { modifiers[0] = value; }

	public float GetSecondModifier() { return modifiers[1]; }

	public void SetSecondModifier(float value) { modifiers[1] = value; }

	public float GetThirdModifier() { return modifiers[2]; }

	public void SetThirdModifier(float value) { modifiers[2] = value; }

	public float GetFourthModifier() { return modifiers[3]; }

	public void SetFourthModifier(float value) { modifiers[3] = value; }

	public float GetShieldDamageScale() { return modifiers[4]; }

	public void SetShieldDamageScale(float value) { modifiers[4] = value; }

	/// <summary>
	/// IItemStats and IFloatHolder both declare cooldown accessors, so each gets an explicit
	/// implementation, and both read and write the same cooldown field.
	/// </summary>
	float IItemStats.GetCooldown() { return cooldown; }

	void IItemStats.SetCooldown(float value) { cooldown = value; }

	float IFloatHolder.GetCooldown() { return cooldown; }

	void IFloatHolder.SetCooldown(float value) { cooldown = value; }

	// The power one use of the item costs.
	public float GetManaCost() { return manaCost; }

	public void SetManaCost(float value) { manaCost = value; }

	public float[] GetGroupFireScales() { return groupFireScales; }

	public void SetGroupFireScales(float[] values) { groupFireScales = values; }

	public Dispatcher<IItemStats, ItemDescriptor> GetDescriptorDispatcher()
	{
		// Built on the first call with this component as its source, then reused.
		return _descriptorDispatcher ?? (_descriptorDispatcher = new Dispatcher<IItemStats, ItemDescriptor>(this));
	}

	public void SetSmartRotationCooldown(float value) { smartRotationCooldown = value; }

	public void SetSmartRotationExtraCooldownTime(float value) { smartRotationExtraCooldownTime = value; }

	public void SetSmartRotationMaxStacks(int value) { smartRotationMaxStacks = value; }

	public void SetCountdownTime(float value) { countdownTime = value; }

	public void SetStunTime(float value) { stunTime = value; }

	public void SetStunRadius(float value) { stunRadius = value; }

	public void SetShieldLifetime(float value) { shieldLifetime = value; }

	// A shot's damage is shared by its projectiles.
	public float GetProjectilesPerShot() { return projectilesPerShot; }

	// Whether the item is active, told with the item's entity id (its GameObject's) when it changes.
	public DispatchOnChange<bool> GetActiveDispatcher()
	{
		// The id is taken from the GameObject when the dispatcher is first built, and the same
		// dispatcher is returned from then on.
		return _active ?? (_active = new DispatchOnChange<bool>(gameObject.GetInstanceID()));
	}
}
