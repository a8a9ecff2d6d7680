/*
 * Entity node grouping a weapon's spin vortex effect, heat effect, spin transform and slot holder.
 */
using Svelto.ECS;
using HomingMissile;
using Simulation;
using Simulation.Hardware.Weapons;

sealed class WeaponEffectNode : NodeWithID
{
    public IWeaponSpinVortexEffectComponent VortexEffect;
    public IWeaponHeatEffectComponent HeatEffect;
    public IWeaponSpinTransformComponent SpinTransform;
    public IFloatHolder Slot;
}
