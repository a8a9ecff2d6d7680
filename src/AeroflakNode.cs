/*
 * The node an aeroflak entity is built with: its ammo, weapon view and weapon body.
 */
using Svelto.ECS;

internal sealed class AeroflakNode : NodeWithID
{
	public AmmoPart ammo;

	public WeaponView view;

	public WeaponBody body;
}
