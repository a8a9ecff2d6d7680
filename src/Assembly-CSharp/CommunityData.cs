using System.Collections.Generic;

// The community robot shop's settings as the server sends them under the keys ci/cts/bl/rs: a list of values (the CPU
// limits of the shop's categories) and three figures, the first of which is the shop's cost factor.
internal sealed class CommunityData
{
	public readonly int[] CompletedInnings;
	public readonly float CurrentTargetScore;
	public readonly float BallsLeft;
	public readonly float RunsScored;

	public CommunityData(int[] completedInnings, float currentTargetScore, float ballsLeft, float runsScored)
	{
		CompletedInnings = completedInnings;
		CurrentTargetScore = currentTargetScore;
		BallsLeft = ballsLeft;
		RunsScored = runsScored;
	}

	public CommunityData(CommunityData other) : this((int[])other.CompletedInnings.Clone(), other.CurrentTargetScore, other.BallsLeft, other.RunsScored)
	{
	}

	public List<CategoryEntry> GetCategories()
	{
		List<CategoryEntry> categories = new List<CategoryEntry>();
		foreach (int cpuLimit in CompletedInnings)
			categories.Add(new CategoryEntry(cpuLimit));
		return categories;
	}

	public float GetCostFactor()
	{
		return CurrentTargetScore;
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
