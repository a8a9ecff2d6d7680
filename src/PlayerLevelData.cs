/// <summary>
/// Four public integer fields with no logic, each defaulting to zero.
/// </summary>
internal sealed class PlayerLevelData
{
	public int Level;
	public int Experience;
	public int Earnings;
	public int Purchases;
}
