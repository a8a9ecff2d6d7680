/*
 * An entity node with an ID that adds no components of its own.
 */
using Svelto.ECS;

internal sealed class SpinNode : NodeWithID
{
}
