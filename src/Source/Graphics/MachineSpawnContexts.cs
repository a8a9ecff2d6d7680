using System.Collections.Generic;

// The spawn context of each machine of the battle, by machine id, kept as the machine spawns.
internal sealed class MachineSpawnContexts
{
    internal readonly Dictionary<int, MachineSpawnContext> contexts = new Dictionary<int, MachineSpawnContext>();

    internal void OnMachineSpawned(EntityDiedEvent spawned)
    {
        // A later spawn under the same id replaces the earlier context.
        contexts[spawned.Context.EntityId] = spawned.Context;
    }

    public MachineSpawnContext GetContext(int machineId)
    {
        MachineSpawnContext context;
        // Returns null for an unknown id. HasGroundBelow treats that as ground found.
        contexts.TryGetValue(machineId, out context);
        return context;
    }
}
