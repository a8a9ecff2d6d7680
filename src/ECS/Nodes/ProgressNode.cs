/*
 * An ECS node with an id and four components, two of which share one aiming type.
 */
using Simulation.Hardware.Weapons;
using Svelto.ECS;

internal sealed class ProgressNode : NodeWithID
{
	public AnimationPart ownerComponent;

	public WeaponAimingMonoBehaviour aimComponent;

	public IAccuracySettings accuracyComponent;

	public WeaponAimingMonoBehaviour transformComponent;
}
