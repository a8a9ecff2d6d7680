using System.Collections.Generic;

// Cube counts per target waiting to be awarded; the award time is -1 once the item has left the queue.
internal sealed class CubeAwardItem
{
	private readonly Dictionary<int, Dictionary<uint, uint>> _cubeCounts;

	private float _awardTime = -1f;

	public CubeAwardItem(Dictionary<int, Dictionary<uint, uint>> cubeCounts)
	{
		_cubeCounts = cubeCounts;
	}

	public Dictionary<int, Dictionary<uint, uint>> GetCubeCounts()
	{
		return _cubeCounts;
	}

	public float GetAwardTime()
	{
		return _awardTime;
	}

	public void SetAwardTime(float awardTime)
	{
		_awardTime = awardTime;
	}
}
