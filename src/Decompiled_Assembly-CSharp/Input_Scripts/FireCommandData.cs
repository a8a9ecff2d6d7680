using System.Collections.Generic;
using Simulation.Hardware.Weapons;

// Shots to fire: the blocks they hit, the id of whom they hit and of what kind it is.
internal sealed class FireCommandData
{
	public List<BlockData> aafw;
	public int aafv;
	public TargetType aafx;

	public void SetData(int id, List<BlockData> blocks, TargetType type)
	{
		aafv = id;
		aafw = blocks;
		aafx = type;
	}
}
