/*
 * A Svelto ECS node carrying only the id it inherits from NodeWithID.
 */
using Svelto.ECS;

internal sealed class ShipNode : NodeWithID
{
}
