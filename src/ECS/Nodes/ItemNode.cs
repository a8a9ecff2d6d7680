using Svelto.ECS;

internal sealed class ItemNode : NodeWithID
{
	public WeaponBody ahdu;

	public AnimationPart ahdv;

	public AmmoPart ahdw;
}
