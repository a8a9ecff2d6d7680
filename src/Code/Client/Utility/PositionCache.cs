/*
 * Maps integer ids to their last set Vector3, and a repeated id overwrites the earlier value.
 */
using System.Collections.Generic;
using UnityEngine;

sealed class PositionCache
{
    private Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();

    public void SetPosition(int id, Vector3 position)
    {
        positions[id] = position;
    }

    public Vector3 GetPosition(int id)
    {
        // Throws KeyNotFoundException for an id that was never set.
        return positions[id];
    }
}
