/*
 * Exposes stun state, the stunning EMP locator and a stun dispatcher.
 */
using Svelto.ECS.Legacy;

namespace Simulation
{
	internal interface IMachineStunComponent
	{
		bool stunned { get; }
		int stunningEmpLocator { get; }
		Dispatcher<IMachineStunComponent, int> machineStunned { get; }
	}
}
