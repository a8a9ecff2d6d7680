// A blueprint sent from build mode: the sending player and the target it was sent to.
internal sealed class AttackPayload
{
	public int playerId;
	public int targetId;

	public int GetTargetId()
	{
		return targetId;
	}
}
