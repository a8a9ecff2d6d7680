/*
 * Contract that hands out one dispatcher with an int payload, named for stopping.
 */
using Simulation.Hardware.Weapons;
using Svelto.ES.Legacy;

internal interface IDispatcherHolder
{
    Svelto.ECS.Legacy.Dispatcher<IDispatcherHolder, int> GetStopDispatcher();
}
