/*
 * Svelto.ECS node with an ID that bundles a projectile entity's six component references for
 * engines.
 */
using Svelto.ECS;

internal sealed class ProjectileNode : NodeWithID
{
    public HealthComponent motion;
    public IHealthStatus identity;
    public TrajectoryComponent trajectory;
    public OwnerPart payload;
    public ImpactComponent impact;
    public AmmoPart health;
}
