/*
 * Counts damaged cubes per cube type, leaving out chassis and cosmetic categories, into a
 * CubeCountContext. CountTargetCubes builds a fresh context and hands it to the receiver.
 * AddCubeCounts and RemoveCubeCounts then adjust that same context as entries change.
 * HasSingleCube checks whether the context holds at most one counted cube.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;

internal sealed class CubeCounter
{
    public void CountTargetCubes(int id, TargetType targetType, FasterList<ChunkDamageEntry> entries, CubeCountReceiver receiver, AudioService audioService)
    {
        CubeCountContext context = new CubeCountContext();

        for (int i = 0; i < entries.Count; i++)
        {
            ChunkDamageEntry entry = entries[i];
            if (!IsCountedCategory(entry.GetCubeInfo().category))
            {
                continue;
            }

            CubeTypeID cubeType = entry.GetCubeInfo().cubeType;
            // New types start at zero here, so any counted type can appear.
            if (!context.CubeCounts.ContainsKey(cubeType))
            {
                context.CubeCounts[cubeType] = 0;
            }

            context.CubeCounts[cubeType] = context.CubeCounts[cubeType] + 1;
        }

        receiver.ReceiveCubeCounts(targetType, id, context);
    }

    public void RemoveCubeCounts(FasterList<ChunkDamageEntry> entries, CubeCountContext context)
    {
        for (int i = 0; i < entries.Count; i++)
        {
            ChunkDamageEntry entry = entries[i];
            if (!IsCountedCategory(entry.GetCubeInfo().category))
            {
                continue;
            }

            CubeTypeID cubeType = entry.GetCubeInfo().cubeType;
            // The type is indexed directly, so it must already be in the context, or a
            // KeyNotFoundException is thrown.
            context.CubeCounts[cubeType] = context.CubeCounts[cubeType] - 1;
        }
    }

    public void AddCubeCounts(FasterList<ChunkDamageEntry> entries, CubeCountContext context)
    {
        for (int i = 0; i < entries.Count; i++)
        {
            ChunkDamageEntry entry = entries[i];
            if (!IsCountedCategory(entry.GetCubeInfo().category))
            {
                continue;
            }

            CubeTypeID cubeType = entry.GetCubeInfo().cubeType;
            // Unlike CountTargetCubes, this adds no missing keys, so it has the same precondition
            // as RemoveCubeCounts.
            context.CubeCounts[cubeType] = context.CubeCounts[cubeType] + 1;
        }
    }

    public bool HasSingleCube(CubeCountContext context)
    {
        // The loop returns as soon as the running total passes 1. With counts {A:1, B:1} it stops
        // at the second pair. An empty context yields true.
        int total = 0;

        foreach (KeyValuePair<CubeTypeID, int> pair in context.CubeCounts)
        {
            total += pair.Value;
            if (total > 1)
            {
                return false;
            }
        }

        return true;
    }

    bool IsCountedCategory(CubeCategory category)
    {
        return category != CubeCategory.Chassis && category != CubeCategory.Cosmetic;
    }

    internal sealed class CubeCountContext
    {
        /// <summary>
        /// Counts persist here between calls, so Add and Remove adjust the counts from an earlier
        /// CountTargetCubes run.
        /// </summary>
        public Dictionary<CubeTypeID, int> CubeCounts = new Dictionary<CubeTypeID, int>();
    }
}
