/*
 * Contract that hands out nine dispatchers, one through nine, each carrying ShotParameters with
 * this interface as its sender type.
 */
using Simulation;
using Svelto.ECS.Legacy;
using UnityEngine;

internal interface IMessageDispatchers
{
    /// <summary>
    /// All nine getters return the same dispatcher type, so the compiler cannot tell the channels
    /// apart; only the getter chosen separates them.
    /// </summary>
    Dispatcher<IMessageDispatchers, ShotParameters> GetDispatcherOne();

    Dispatcher<IMessageDispatchers, ShotParameters> GetDispatcherTwo();

    Dispatcher<IMessageDispatchers, ShotParameters> GetDispatcherThree();

    Dispatcher<IMessageDispatchers, ShotParameters> GetDispatcherFour();

    Dispatcher<IMessageDispatchers, ShotParameters> GetDispatcherFive();

    Dispatcher<IMessageDispatchers, ShotParameters> GetDispatcherSix();

    Dispatcher<IMessageDispatchers, ShotParameters> GetDispatcherSeven();

    Dispatcher<IMessageDispatchers, ShotParameters> GetDispatcherEight();

    Dispatcher<IMessageDispatchers, ShotParameters> GetDispatcherNine();
}
