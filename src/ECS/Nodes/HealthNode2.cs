/*
 * A second ECS node that carries only its id, with no fields.
 */
using Svelto.ECS;

internal sealed class HealthNode2 : NodeWithID
{
}
