using System.Collections.Generic;

// The spawn context of each machine of the battle, by machine id.
internal sealed class bxe
{
    internal readonly Dictionary<int, MachineSpawnContext> contexts = new Dictionary<int, MachineSpawnContext>();

    public MachineSpawnContext zps(int machineId)
    {
        MachineSpawnContext context;
        contexts.TryGetValue(machineId, out context);
        return context;
    }
}
