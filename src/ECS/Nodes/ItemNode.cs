/*
 * An ECS node that pairs its id with three component references.
 */
using Svelto.ECS;

internal sealed class ItemNode : NodeWithID
{
	public WeaponBody activeComponent;

	public AnimationPart ownerComponent;

	public AmmoPart itemComponent;
}
