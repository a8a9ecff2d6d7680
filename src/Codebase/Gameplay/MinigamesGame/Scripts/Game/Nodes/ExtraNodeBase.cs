/*
 * An abstract Svelto.ECS node type that adds no members to NodeWithID.
 */
using Svelto.ECS;

internal abstract class ExtraNodeBase : NodeWithID
{
}
