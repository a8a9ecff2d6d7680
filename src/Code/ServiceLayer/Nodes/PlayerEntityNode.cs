/*
 * Groups six component references of a player entity for ECS engines to read.
 */
using Svelto.ECS;

internal sealed class PlayerEntityNode : NodeWithID
{
    public IHealthStatus Inventory;
    public HealthComponent Health;
    public AmmoPart Movement;
    public IAccuracySettings Weapon;
    public IMessageDispatchers Ability;
    public IFloatProperty Status;
}
