/*
 * A Svelto ECS node type adding no members to NodeWithID.
 */
using Svelto.ECS;

internal sealed class anj : NodeWithID
{
}
