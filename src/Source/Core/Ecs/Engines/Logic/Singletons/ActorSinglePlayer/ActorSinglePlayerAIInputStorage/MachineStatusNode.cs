/*
 * An entity view that adds no fields to NodeWithID.
 */
using Svelto.ECS;

internal sealed class MachineStatusNode : NodeWithID
{
}
