using System.Collections.Generic;

// The legs of a walker machine.
internal sealed class LegSystem
{
    /// <summary>
    /// Shared list of legs; AddLeg allows duplicates and RemoveLeg drops the first match.
    /// </summary>
    internal readonly List<CubeLeg> legs = new List<CubeLeg>();

    public void AddLeg(CubeLeg leg)
    {
        legs.Add(leg);
    }

    public void RemoveLeg(CubeLeg leg)
    {
        legs.Remove(leg);
    }
}
