// An attack (or build action) that may earn clock cycles: attacker, target, build mode and hit count.
internal struct AttackMessage
{
	public int attackerId;
	public int targetId;
	public BuildModeType buildModeType;
	public uint hitAmount;

	/// <summary>
	/// The constructor takes hitAmount before buildModeType, the reverse of the field order.
	/// </summary>
	public AttackMessage(int attackerId, int targetId, uint hitAmount, BuildModeType buildModeType)
	{
		this.attackerId = attackerId;
		this.targetId = targetId;
		this.hitAmount = hitAmount;
		this.buildModeType = buildModeType;
	}
}
