using Svelto.Observer;
using Svelto.Observer.IntraNamespace;

// A machine stunned or recovered, as the server reports it.
internal struct NetworkStunnedMachineData
{
    public int machineId;
    public bool isStunned;
}

// Where the network's stun reports are dispatched.
internal sealed class NetworkStunObservable : Observable<NetworkStunnedMachineData>
{
}

internal sealed class NetworkStunObserver : Observer<NetworkStunnedMachineData>
{
    public NetworkStunObserver(NetworkStunObservable observable) : base(observable)
    {
    }
}
