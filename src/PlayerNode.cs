/*
 * A NodeWithID subclass that adds no members of its own.
 */
using Svelto.ECS;

internal sealed class PlayerNode : NodeWithID
{
}
