/*
 * Node giving systems a force part's status, active and applied flags, owner id and level; three
 * of these component interfaces are declared here.
 */
using Svelto.ECS;

internal sealed class ForceNode : NodeWithID
{
    public IPartStatus status;
    public IForceActiveComponent activeState;
    public IForceAppliedComponent appliedState;
    public IOwnerIdComponent owner;
    public ILevelComponent forceLevel;
}

internal interface IForceActiveComponent { bool IsActive(); }
internal interface IForceAppliedComponent { bool forceApplied { get; } }
internal interface ILevelComponent { int level { get; } }
