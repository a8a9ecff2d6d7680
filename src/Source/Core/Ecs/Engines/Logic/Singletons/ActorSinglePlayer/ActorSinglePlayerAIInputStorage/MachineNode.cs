/*
 * Node with an ID, carrying Spec and Status fields.
 */
using Svelto.ECS;

internal class MachineNode : NodeWithID
{
    public SpecData Spec;
    public AmmoPart Status;
}
