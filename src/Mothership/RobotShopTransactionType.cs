namespace Mothership
{
	internal enum RobotShopTransactionType
	{
	}
}
