/*
 * Contract that hands out four int-payload dispatchers, named primary through quaternary, each
 * typed with this interface as its sender. Because all four share one type, only the getter chosen
 * tells them apart.
 */
using Svelto.ECS.Legacy;

internal interface IIntDispatcherHolder
{
    Dispatcher<IIntDispatcherHolder, int> GetPrimaryDispatcher();
    
    Dispatcher<IIntDispatcherHolder, int> GetSecondaryDispatcher();
    
    Dispatcher<IIntDispatcherHolder, int> GetTertiaryDispatcher();

    Dispatcher<IIntDispatcherHolder, int> GetQuaternaryDispatcher();
}
