/*
 * Exposes an EMP stun's duration as a read-only float.
 */
namespace Simulation
{
	internal interface IEmpStunDurationComponent
	{
		float stunDuration { get; }
	}
}
