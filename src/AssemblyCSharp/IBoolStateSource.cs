/*
 * Contract holding a running flag and a ready flag, each with its own setter, plus a dispatcher
 * with an int payload.
 */
using Simulation;
using Svelto.ECS.Legacy;

internal interface IBoolStateSource
{
    bool IsRunning();
    
    void SetRunning(bool running);

    bool IsReady();
    
    void SetReady(bool ready);

    Dispatcher<IBoolStateSource, int> GetDispatcher();
}
