/*
 * A Svelto node that holds a machine's rigidbody holder component.
 */
using Svelto.ECS;

internal sealed class MachineNode2 : NodeWithID
{
    public IRigidbodyHolder rigidbodyComponent;
}
