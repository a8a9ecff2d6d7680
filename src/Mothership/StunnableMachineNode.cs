/*
 * The stunnable machine's entity view: its stun state, its rigidbody, and whether the local player
 * owns it.
 */
using Simulation;
using Svelto.ECS;

internal sealed class StunnableMachineNode : NodeWithID
{
    public IMachineStunComponent stunComponent;
    public IRigidbodyHolder rigidbodyComponent;
    public IMachineOwnerComponent ownerComponent;
}

internal interface IMachineOwnerComponent
{
    bool ownedByMe { get; }
}
