/*
 * Component and input receiver contract with a single Tick call.
 */
using Svelto.ES.Legacy;

internal interface IUpdateTickable : IComponent, IInputReceiver
{
    void Tick();
}
