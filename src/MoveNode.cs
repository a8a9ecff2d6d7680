/*
 * An entity node that declares no members beyond those of NodeWithID.
 */
using Svelto.ECS;

internal sealed class MoveNode : NodeWithID
{
}
