// The local player's recon streak: the machines it destroyed since it last died. Each hit earns clock cycles for its damage
// times one more than that.
internal sealed class ReconStreak
{
	private uint _kills;

	/// <summary>
	/// Example: 50 damage after 2 kills gives 50 × 3 = 150.
	/// </summary>
	public uint GetClockCycles(int attackerId, uint damage)
	{
		return damage * (_kills + 1);
	}

	public void AddKill()
	{
		_kills++;
	}

	public void Reset()
	{
		_kills = 0;
	}
}
