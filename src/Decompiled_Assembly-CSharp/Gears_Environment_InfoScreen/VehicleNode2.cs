using Svelto.ECS;

internal sealed class VehicleNode2 : NodeWithID
{
	public AmmoPart znz;

	public WeaponBody znw;

	public WeaponBody znx;

	public WeaponBody zny;
}
