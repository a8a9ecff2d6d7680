/*
 * Entity node that adds no members of its own to NodeWithID.
 */
using Svelto.ECS;

internal sealed class atd : NodeWithID
{
}
