using Simulation.Hardware.Weapons;
using Svelto.ES.Legacy;

internal interface IDispatcherHolder
{
    Svelto.ECS.Legacy.Dispatcher<IDispatcherHolder, int> __n37d09b254c80cbfe83b96edf();
}
