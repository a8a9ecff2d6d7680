/*
 * Node pairing an owner's boolean state source with its Transform component.
 */
using Svelto.ECS;
using UnityEngine;

internal sealed class OwnerNode : NodeWithID
{
    public IBoolStateSource stateSource;
    public ITransformComponent transformComponent;
}

internal interface ITransformComponent
{
    Transform T { get; }
}
