/*
 * An entity node that bundles an ammo part and three weapon body components.
 */
using Svelto.ECS;

internal sealed class VehicleNode2 : NodeWithID
{
	public AmmoPart itemComponent;

	public WeaponBody countdownComponent;

	public WeaponBody stunTimeComponent;

	public WeaponBody stunRadiusComponent;
}
