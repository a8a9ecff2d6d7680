using Simulation.Hardware.Weapons;
using Svelto.ECS;

internal sealed class ProgressNode : NodeWithID
{
	public AnimationPart mwi;

	public WeaponAimingMonoBehaviour mwj;

	public IAccuracySettings mwk;

	public WeaponAimingMonoBehaviour mwl;
}
