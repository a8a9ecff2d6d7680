using Svelto.ECS;

internal sealed class PlayerNode2 : NodeWithID
{
	public AmmoPart xxi;

	public IFloatProperty xxk;

	public IItemStats xxl;

	public WeaponBody xxm;

	public IStatsModifiers xxn;

	public WeaponAccuracy xxo;

	public OwnerPart xxp;

	public WeaponProjectileSpeed xxq;
}
