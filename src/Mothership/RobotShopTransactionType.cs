/*
 * How a shop robot is paid for: at full cost or at subsidised cost.
 */
namespace Mothership
{
	internal enum RobotShopTransactionType
	{
		FULL_COST,
		SUBSIDISED_COST
	}
}
