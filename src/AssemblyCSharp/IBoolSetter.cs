/*
 * Component and input receiver contract that accepts a single boolean value.
 */
using Svelto.ES.Legacy;
using Svelto.Context;

internal interface IBoolSetter : IComponent, IInputReceiver
{
    void SetBool(bool value);
}
