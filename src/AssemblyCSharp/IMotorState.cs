/*
 * Contract holding a running flag and a speed, both settable, plus separate start, stop and action
 * dispatchers with int payloads.
 */
using Loot;
using Simulation;
using Svelto.ECS.Legacy;

internal interface IMotorState
{
    bool IsRunning();

    void SetRunning(bool running);

    float GetSpeed();

    void SetSpeed(float speed);

    Dispatcher<IMotorState, int> GetStartDispatcher();

    Dispatcher<IMotorState, int> GetStopDispatcher();

    Dispatcher<IMotorState, int> GetActionDispatcher();
}
