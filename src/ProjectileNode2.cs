/*
 * Declares a Svelto.ECS node type that adds no members to NodeWithID.
 */
using Svelto.ECS;

internal sealed class ProjectileNode2 : NodeWithID
{
}
