using Svelto.ECS;
using UnityEngine;

internal sealed class OwnerNode : NodeWithID
{
    public IBoolStateSource aazu;
    public ITransformComponent aazv;
}

internal interface ITransformComponent
{
    Transform T { get; }
}
