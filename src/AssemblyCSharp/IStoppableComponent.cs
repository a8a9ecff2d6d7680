/*
 * Component and input receiver contract with a single Stop call.
 */
using Svelto.ES.Legacy;
using UnityEngine;

internal interface IStoppableComponent : IComponent, IInputReceiver
{
    void Stop();
}
