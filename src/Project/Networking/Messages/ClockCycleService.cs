/*
 * Loads a table of clock cycles earned per hit for each build mode once, at construction, and
 * prices an attack from it. Separately, it passes a player's level-up, clock update and reset on
 * to whichever listeners are subscribed. Pricing an attack raises no event.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// The clock-cycle (overclock) rules: the cycles each build mode earns per hit (Resources/config/clock_cycles: "mode<TAB>cycles" lines); and the players' overclock events: level up, clock cycles gathered, level reset.
internal sealed class ClockCycleService
{
	readonly Dictionary<BuildModeType, float> cyclesPerHit = new Dictionary<BuildModeType, float>();
	Action<int, uint> _levelUp;
	Action<int, float, float, float> _clockUpdated;
	Action<int, uint> _reset;

	public ClockCycleService()
	{
		// Each line is trimmed and split on tabs, and a line that does not give exactly two
		// fields, such as a blank one, is skipped. An unknown mode name or a malformed number
		// throws and fails construction. A repeated mode keeps its last value.
		foreach (string line in ((TextAsset)Resources.Load("config/clock_cycles")).text.Split('\n'))
		{
			string[] rule = line.Trim().Split('\t');
			if (rule.Length == 2)
				cyclesPerHit[(BuildModeType)Enum.Parse(typeof(BuildModeType), rule[0])] = float.Parse(rule[1], CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// Example: a mode listed at 0.5 with hitAmount 4 gives 2 and true, while a mode not in the
	/// table gives 0 and false. The attacker and target ids do not affect the result.
	/// </summary>
	public bool TryGetClockCycles(int attackerId, int targetId, BuildModeType buildModeType, uint hitAmount, out float clockCycles)
	{
		float perHit;
		bool earns = cyclesPerHit.TryGetValue(buildModeType, out perHit);
		clockCycles = earns ? perHit * hitAmount : 0f;
		return earns;
	}

	public void AddLevelUpListener(Action<int, uint> listener) { _levelUp += listener; }
	public void RemoveLevelUpListener(Action<int, uint> listener) { _levelUp -= listener; }
	public void AddClockUpdatedListener(Action<int, float, float, float> listener) { _clockUpdated += listener; }
	public void RemoveClockUpdatedListener(Action<int, float, float, float> listener) { _clockUpdated -= listener; }
	public void AddResetListener(Action<int, uint> listener) { _reset += listener; }
	public void RemoveResetListener(Action<int, uint> listener) { _reset -= listener; }

	// Where a player's overclock data arrives.
	internal void LevelUp(int playerId, uint level) { if (_levelUp != null) _levelUp(playerId, level); }
	/// <summary>
	/// The null checks are needed because each delegate field is null until a listener is added,
	/// and again once the last one is removed.
	/// </summary>
	internal void UpdateClock(int playerId, float totalCycles, float clocks, float cyclesToReachNextLevel) { if (_clockUpdated != null) _clockUpdated(playerId, totalCycles, clocks, cyclesToReachNextLevel); }
	internal void Reset(int playerId, uint level) { if (_reset != null) _reset(playerId, level); }
}
