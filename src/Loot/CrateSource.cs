/*
 * Seven crate sources, numbered from 0 for Purchase to 6 for Rebate.
 */
namespace Loot
{
	internal enum CrateSource
	{
		Purchase,
		Tutorial,
		LevelUp,
		Reward,
		DailyLogin,
		Singleplayer,
		Rebate
	}
}
