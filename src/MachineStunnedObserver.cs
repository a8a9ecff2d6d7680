/*
 * Observes machine-stunned notifications within the given notification context.
 */
using Svelto.Observer.IntraNamespace;

internal sealed class MachineStunnedObserver : Observer<MachineStunnedData>
{
	public MachineStunnedObserver(NotificationContext context)
		: base(context)
	{
	}
}
