/*
 * An empty interface in Loot; implementing it requires no members.
 */
namespace Loot
{
	internal interface IOverclockerTurboInput
	{
	}
}
