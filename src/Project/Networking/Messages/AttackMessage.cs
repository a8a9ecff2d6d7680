// An attack (or build action) that may earn clock cycles: attacker, target, build mode and hit count.
internal struct AttackMessage
{
	public int nwa;
	public int nwb;
	public BuildModeType nwc;
	public uint nwd;

	public AttackMessage(int attackerId, int targetId, uint hitAmount, BuildModeType buildModeType)
	{
		nwa = attackerId;
		nwb = targetId;
		nwd = hitAmount;
		nwc = buildModeType;
	}
}
