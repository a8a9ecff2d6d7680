/*
 * An ECS node with an id and eight component fields, among them the weapon accuracy and projectile
 * speed components.
 */
using Svelto.ECS;

internal sealed class PlayerNode2 : NodeWithID
{
	public AmmoPart itemComponent;

	public IFloatProperty manaComponent;

	public IItemStats cooldownComponent;

	public WeaponBody smartRotationComponent;

	public IStatsModifiers damageComponent;

	public WeaponAccuracy accuracyComponent;

	public OwnerPart rangeComponent;

	public WeaponProjectileSpeed projectileComponent;
}
