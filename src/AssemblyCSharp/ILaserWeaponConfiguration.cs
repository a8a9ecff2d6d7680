using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.ECS.Legacy;

internal interface IItemStats
{
    float GetFloat();

    void SetFloat(float value);

    float[] GetFloatArray();

    void SetFloatArray(float[] values);
    
    Dispatcher<IItemStats, ItemDescriptor> GetDescriptorDispatcher();
}
