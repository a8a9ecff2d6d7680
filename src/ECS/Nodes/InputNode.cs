/*
 * An ECS node that carries only its id, with no component fields.
 */
using Svelto.ECS;

internal sealed class InputNode : NodeWithID
{
}
