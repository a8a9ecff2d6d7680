/*
 * Holds a robot shop transaction type that is fixed at construction, because the setter is
 * private; the getter just reads it back.
 */
using Mothership;

internal sealed class RobotShopTransactionHolder
{
	private RobotShopTransactionType transactionType;

	public RobotShopTransactionHolder(RobotShopTransactionType type)
	{
		SetTransactionType(type);
	}

	public RobotShopTransactionType GetTransactionType()
	{
		return transactionType;
	}

	private void SetTransactionType(RobotShopTransactionType type)
	{
		transactionType = type;
	}
}
