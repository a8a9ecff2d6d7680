/*
 * Declares no members, so default(CrateCategory) is 0 and has no name.
 */
namespace Loot
{
	internal enum CrateCategory
	{
	}
}
