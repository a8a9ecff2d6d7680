namespace Loot
{
	internal enum CrateSource
	{
		Purchase,
		Tutorial,
		LevelUp,
		Reward
	}
}
