using Svelto.ECS;

internal sealed class CooldownNode : NodeWithID
{
	public AnimationPart lkt;

	public WeaponBody lku;

	public IFloatHolder lkv;

	public AmmoPart lkx;
}
