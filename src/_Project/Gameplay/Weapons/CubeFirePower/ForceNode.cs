using Svelto.ECS;

internal sealed class ForceNode : NodeWithID
{
    public ads akxu;
    public IForceActiveComponent akxv;
    public IForceAppliedComponent akxx;
    public IOwnerIdComponent akxt;
    public ILevelComponent akxw;
}

internal interface IForceActiveComponent { bool __n349c62a531982f737ac567df(); }
internal interface IForceAppliedComponent { bool forceApplied { get; } }
internal interface ILevelComponent { int level { get; } }
