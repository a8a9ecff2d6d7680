/*
 * Rarities from Common (0) to Legendary (4), then Undefined as 5.
 */
namespace Loot
{
	internal enum CubeRarity
	{
		Common,
		Uncommon,
		Rare,
		Epic,
		Legendary,
		Undefined
	}
}
