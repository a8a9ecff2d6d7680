using System.Collections.Generic;
using Simulation.Hardware.Weapons;

// The battle's players: the local player, each player's team, and the layers the local player's casts hit. The players and
// their teams come with the lobby's EnterBattle event: its team data holds a team a player, in the order the players came.
internal sealed class ColliderSource
{
	internal int localPlayerId = -1;
	internal readonly Dictionary<int, int> teams = new Dictionary<int, int>();
	/// <summary>
	/// ~0 sets every bit, so casts hit all layers unless something narrows the mask.
	/// </summary>
	internal int layerMask = ~0;

	internal void OnBattleEntered(BattleEnterInfo info)
	{
		// -1 stands for no local player.
		localPlayerId = SessionState.LocalPlayerId ?? -1;
		// Cleared so players of an earlier battle carry no team into this one.
		teams.Clear();
		int index = 0;
		// Pairs the nth known player with the nth TeamData entry; both must be in the same order
		// and TeamData at least as long.
		foreach (int playerId in SessionState.KnownPlayerIds)
			teams[playerId] = SessionState.TeamData[index++];
	}

	public bool IsLocalPlayer(TargetType type, int id)
	{
		return type == TargetType.Player && id == localPlayerId;
	}

	public bool IsOnMyTeam(TargetType type, int id)
	{
		// False for any non-player target, for an id with no team, and while the local player has
		// no team.
		return type == TargetType.Player && teams.TryGetValue(id, out int team) && teams.TryGetValue(localPlayerId, out int myTeam) && team == myTeam;
	}

	public int GetLocalPlayerId()
	{
		return localPlayerId;
	}

	public int GetTeam(TargetType type, int id)
	{
		// Throws KeyNotFoundException for an id with no team; type is not checked.
		return teams[id];
	}

	// Whether the team is the local player's.
	public bool IsLocalPlayerTeam(int team)
	{
		return teams.TryGetValue(localPlayerId, out int myTeam) && myTeam == team;
	}

	public int GetLayerMask()
	{
		return layerMask;
	}
}
