/*
 * A node with an ID that exposes a health-status component and a stats-modifiers component.
 */
using Svelto.ECS;

sealed class WeaponNode2 : NodeWithID
{
    public IHealthStatus   baseComponent;
    public IStatsModifiers damageComponent;
}
