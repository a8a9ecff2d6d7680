using System.Collections.Generic;
using Simulation.Hardware.Weapons;

// Shots to fire: the blocks they hit, the id of whom they hit and of what kind it is.
internal sealed class FireCommandData
{
	public List<BlockData> blocks;
	public int targetId;
	public TargetType targetType;

	/// <summary>
	/// Keeps the caller's list, not a copy; later changes to that list show here.
	/// </summary>
	public void SetData(int id, List<BlockData> blocks, TargetType type)
	{
		targetId = id;
		this.blocks = blocks;
		targetType = type;
	}
}
