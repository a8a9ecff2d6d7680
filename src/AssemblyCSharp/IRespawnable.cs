/*
 * Component and input receiver contract with a single Respawn call.
 */
using Svelto.ES.Legacy;
internal interface IRespawnable : IComponent, IInputReceiver
{
    void Respawn();
}
