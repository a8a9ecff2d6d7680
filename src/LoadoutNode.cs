/*
 * A Svelto node with an id and no components of its own.
 */
using Svelto.ECS;

internal sealed class LoadoutNode : NodeWithID
{
}
