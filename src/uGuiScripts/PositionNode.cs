/*
 * A Svelto ECS node type with nothing beyond NodeWithID's members.
 */
using Svelto.ECS;

internal sealed class PositionNode : NodeWithID
{
}
