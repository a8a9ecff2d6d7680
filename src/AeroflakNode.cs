using Svelto.ECS;

internal sealed class AeroflakNode : NodeWithID
{
	public AmmoPart alve;

	public WeaponView alvf;

	public WeaponBody alvg;
}
