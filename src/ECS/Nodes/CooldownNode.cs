/*
 * An ECS node that pairs its id with four component references.
 */
using Svelto.ECS;

internal sealed class CooldownNode : NodeWithID
{
	public AnimationPart ownerComponent;

	public WeaponBody manaCostComponent;

	public IFloatHolder cooldownComponent;

	public AmmoPart itemComponent;
}
