/*
 * Node bundling the five components read together for an EMP stun: activation, locator owner,
 * range and transform, and stun duration.
 */
using Simulation;
using Svelto.ECS;

internal sealed class EmpStunNode : NodeWithID
{
	public IEmpStunActivationComponent StunActivation;
	public IEmpLocatorOwnerComponent LocatorOwner;
	public IEmpLocatorRangeComponent LocatorRange;
	public IEmpLocatorTransformComponent LocatorTransform;
	public IEmpStunDurationComponent StunDuration;
}
