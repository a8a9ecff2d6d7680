/*
 * Mutable per-player record of name, team id, kill count, alive and ready flags, and an initially
 * empty stat-value map.
 */
using System.Collections.Generic;

internal sealed class PlayerStats
{
    public string name;
    public int teamId = -1;
    public int kills;
    public bool isAlive;
    public bool isReady;

    public Dictionary<InGameStatId, uint>
        statValues = new Dictionary<InGameStatId, uint>();
}
