using System;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;

// The battle's targets that are in play, and the damage they take.
internal sealed class PlayerStats2
{
	internal readonly HashSet<(TargetType, int)> activeTargets = new HashSet<(TargetType, int)>();
	Action<int, int, int, TargetType> _onTargetDamaged;

	public bool IsTargetActive(TargetType type, int id)
	{
		return activeTargets.Contains((type, id));
	}

	internal void AddDamageListener(Action<int, int, int, TargetType> listener)
	{
		_onTargetDamaged += listener;
	}

	// Where a hit's damage arrives: shooter, target, damage, target type.
	internal void ReportDamage(int shooterId, int targetId, int damage, TargetType type)
	{
		if (_onTargetDamaged != null)
			_onTargetDamaged(shooterId, targetId, damage, type);
	}
}
