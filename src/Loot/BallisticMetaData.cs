/*
 * An empty sealed class in the Loot namespace; it holds no data.
 */
namespace Loot
{
	internal sealed class BallisticMetaData
	{
	}
}
