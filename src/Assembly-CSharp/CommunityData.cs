using System.Collections.Generic;

// The community robot shop's settings as the server sends them under the keys ci/cts/bl/rs: a list of values (the CPU
// limits of the shop's categories) and three figures, the first of which is the shop's cost factor.
internal sealed class CommunityData
{
	public readonly int[] CategoryCpuLimits;
	public readonly float CostFactor;
	public readonly float BallsLeft;
	public readonly float RunsScored;

	public CommunityData(int[] categoryCpuLimits, float costFactor, float ballsLeft, float runsScored)
	{
		CategoryCpuLimits = categoryCpuLimits;
		CostFactor = costFactor;
		BallsLeft = ballsLeft;
		RunsScored = runsScored;
	}

	/// <summary>
	/// The limits array is cloned, so changing the copy's limits leaves the original alone.
	/// </summary>
	public CommunityData(CommunityData other) : this((int[])other.CategoryCpuLimits.Clone(), other.CostFactor, other.BallsLeft, other.RunsScored)
	{
	}

	public List<CategoryEntry> GetCategories()
	{
		List<CategoryEntry> categories = new List<CategoryEntry>();
		// One category per limit, in order; an empty array gives no categories.
		foreach (int cpuLimit in CategoryCpuLimits)
			categories.Add(new CategoryEntry(cpuLimit));
		return categories;
	}

	public float GetCostFactor()
	{
		return CostFactor;
	}
}

internal sealed class CategoryEntry
{
	readonly int cpuLimit;

	public CategoryEntry(int cpuLimit)
	{
		this.cpuLimit = cpuLimit;
	}

	public int GetCpuLimit()
	{
		return cpuLimit;
	}
}
