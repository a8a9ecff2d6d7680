/*
 * Contract for a float cooldown and a float array of group fire scales, both settable, plus a
 * dispatcher that carries ItemDescriptor payloads.
 */
using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.ECS.Legacy;

internal interface IItemStats
{
    float GetCooldown();

    void SetCooldown(float value);

    float[] GetGroupFireScales();

    void SetGroupFireScales(float[] values);
    
    Dispatcher<IItemStats, ItemDescriptor> GetDescriptorDispatcher();
}
