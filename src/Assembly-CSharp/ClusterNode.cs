/*
 * Node type whose only added member is a reference to the team base weapon.
 */
using Svelto.ECS;

internal sealed class ClusterNode : NodeWithID
{
	public AttachedWeapon TeamBase;
}
