using System.Collections.Generic;

// A source of in-game stats: it names the stats it tracks when it is created.
internal abstract class InGameStatProvider
{
	internal readonly List<InGameStatId> stats = new List<InGameStatId>();

	/// <summary>
	/// RegisterStats runs before the subclass constructor body, so it can't rely on fields that
	/// body sets.
	/// </summary>
	protected InGameStatProvider()
	{
		RegisterStats();
	}

	protected abstract void RegisterStats();

	protected void RegisterStat(InGameStatId statId)
	{
		stats.Add(statId);
	}
}
