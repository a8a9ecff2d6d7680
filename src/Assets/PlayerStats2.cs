using System;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;

// The battle's targets that are in play, their health, and the damage they take. A machine comes into play as it spawns,
// with the health of all its cubes; the hits on it take their damage off.
internal sealed class PlayerStats2
{
	internal readonly HashSet<(TargetType, int)> activeTargets = new HashSet<(TargetType, int)>();
	internal readonly Dictionary<(TargetType, int), int> health = new Dictionary<(TargetType, int), int>();
	internal readonly Dictionary<(TargetType, int), int> maxHealth = new Dictionary<(TargetType, int), int>();
	Action<int, int, int, TargetType> _onTargetDamaged;

	/// <summary>
	/// Health and full health both start at the sum of the cubes' health. A machine that spawns
	/// again under the same id is reset to full.
	/// </summary>
	internal void OnMachineSpawned(EntityDiedEvent spawned)
	{
		int cubesHealth = 0;
		foreach (ChunkDamageEntry part in spawned.Context.Parts)
			cubesHealth += part.GetCubeInfo().health;
		activeTargets.Add((TargetType.Player, spawned.targetId));
		health[(TargetType.Player, spawned.targetId)] = maxHealth[(TargetType.Player, spawned.targetId)] = cubesHealth;
	}

	internal void OnChunkDamage(ChunkDamageEvent damage)
	{
		// The damage is cut to a whole number toward zero before it is taken off. Health is not
		// held at zero and can go below it. A hit on a machine that never spawned throws, as its
		// key is missing.
		health[(TargetType.Player, damage.playerHit)] -= (int)damage.damage;
	}

	public bool IsTargetActive(TargetType type, int id)
	{
		return activeTargets.Contains((type, id));
	}

	/// <summary>
	/// Throws KeyNotFoundException for a target that never came into play.
	/// </summary>
	public float GetHealthOfTarget(TargetType type, int id)
	{
		return health[(type, id)];
	}

	public bool IsTargetAtShieldLimit(TargetType type, int id)
	{
		// True once health is back at full, as after a Heal that reached the cap.
		return health[(type, id)] >= maxHealth[(type, id)];
	}

	// Health given back to a target, up to its full health.
	internal void Heal(TargetType type, int id, int amount)
	{
		// Example: 80 health, 100 full, heal 30 gives 100, not 110.
		health[(type, id)] = Math.Min(health[(type, id)] + amount, maxHealth[(type, id)]);
	}

	internal void AddDamageListener(Action<int, int, int, TargetType> listener)
	{
		_onTargetDamaged += listener;
	}

	// Where a hit's damage arrives: shooter, target, damage, target type.
	internal void ReportDamage(int shooterId, int targetId, int damage, TargetType type)
	{
		// With no listener added, the report is dropped.
		if (_onTargetDamaged != null)
			_onTargetDamaged(shooterId, targetId, damage, type);
	}
}
