/*
 * Another Svelto.ECS node with an id and no fields of its own.
 */
using Svelto.ECS;

internal sealed class dga : NodeWithID
{
}
