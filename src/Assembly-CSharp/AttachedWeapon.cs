using Svelto.ECS;
using UnityEngine;

// A team's base: the team it belongs to and the spawning points under it.
internal sealed class AttachedWeapon : MonoBehaviour, IEntityDescriptorHolder
{
	public int teamId;

	public int GetTeamId()
	{
		return teamId;
	}

	public SpawningPoint[] GetSpawningPoints()
	{
		return GetComponentsInChildren<SpawningPoint>();
	}

	public EntityDescriptor BuildDescriptorType(object[] extraImplementors) { return new TeamBaseEntityDescriptor(new object[] { this }); }
}

internal sealed class TeamBaseEntityDescriptor : EntityDescriptor
{
	public TeamBaseEntityDescriptor(object[] implementors) : base(new INodeBuilder[] { new NodeBuilder<ClusterNode>() }, implementors) { }
}
