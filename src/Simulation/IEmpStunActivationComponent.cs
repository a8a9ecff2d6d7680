/*
 * Exposes a read-only Svelto Dispatcher, typed on this component and an int.
 */
using Svelto.ECS.Legacy;

namespace Simulation
{
	internal interface IEmpStunActivationComponent
	{
		Dispatcher<IEmpStunActivationComponent, int> activateEmpStun { get; }
	}
}
