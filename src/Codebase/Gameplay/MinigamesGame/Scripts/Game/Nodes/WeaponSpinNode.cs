/*
 * Svelto.ECS node with an ID that pairs weapon spin stats and spin events with five other weapon
 * state components.
 */
using Simulation.Hardware.Weapons;
using Svelto.ECS;

internal sealed class WeaponSpinNode : NodeWithID
{
    public IWeaponSpinStatsComponent spinStats;
    public IWeaponSpinEventComponent spinEvents;
    public IHealthStatus identity;
    public IMotorState aim;
    public IFloatHolder targeting;
    public MapModel ammo;
    public IFloatProperty cooldown;
}
