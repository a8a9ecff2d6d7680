/*
 * Entity node grouping the five EMP locator and stun components (effects, transform, owner, stun
 * duration, stun activation) for one device ID.
 */
using Simulation;
using Svelto.ECS;

internal sealed class EmpDeviceNode : NodeWithID
{
	public IEmpLocatorEffectsComponent LocatorEffects;

	public IEmpLocatorTransformComponent LocatorTransform;

	public IEmpLocatorOwnerComponent LocatorOwner;

	public IEmpStunDurationComponent StunDuration;

	public IEmpStunActivationComponent StunActivation;

	public EmpDeviceNode()
	{
	}
}
