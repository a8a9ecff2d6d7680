using Loot;

// What a cube type is worth: its text id (name), rarity, cost range, and whether crates can hold it.
internal sealed class CubeRarityData
{
	public readonly string name;
	public readonly CubeRarity rarity;
	public readonly uint maximumCost;
	public readonly uint forgeCost;
	public readonly int cubesPerCube;
	public readonly bool inCrate;
	public readonly bool inPvECrate;
	public readonly bool inPvPCrate;

	/// <summary>
	/// minimumCost is stored as forgeCost and tid as name; the three drop flags are kept as given,
	/// none implies another.
	/// </summary>
	public CubeRarityData(string tid, CubeRarity rarity, uint maximumCost, uint minimumCost, int numberOfCubesPerCube, bool canDrop, bool canDropInPvE, bool canDropInPvP)
	{
		name = tid;
		this.rarity = rarity;
		this.maximumCost = maximumCost;
		forgeCost = minimumCost;
		cubesPerCube = numberOfCubesPerCube;
		inCrate = canDrop;
		inPvECrate = canDropInPvE;
		inPvPCrate = canDropInPvP;
	}
}
