/*
 * Bundles an id, count, flag, TargetType, MachineSpawnContext source and TargetInfo into one
 * object, and the constructor copies each argument into its public field.
 */
using Simulation.Hardware.Weapons;

internal sealed class TargetArgs
{
    public int Id;
    public int Count;
    public MachineSpawnContext Source;
    public TargetType TargetType;
    public bool Flag;
    public TargetInfo Target;

    public TargetArgs(int id, int count, bool flag, TargetType targetType, MachineSpawnContext source, TargetInfo target)
    {
        Id = id;
        Count = count;
        Flag = flag;
        TargetType = targetType;
        Source = source;
        Target = target;
    }
}
