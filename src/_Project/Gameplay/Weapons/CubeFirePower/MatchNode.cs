/*
 * A Svelto ECS node type with no members beyond NodeWithID.
 */
using Svelto.ECS;

internal sealed class MatchNode : NodeWithID
{
}
