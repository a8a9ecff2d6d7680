using Svelto.Observer;

// Where a machine's stun starting and ending is told to those observing it.
internal sealed class NotificationContext : Observable<MachineStunnedData>
{
}
