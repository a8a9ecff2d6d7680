// A blueprint sent from build mode: the sending player and the target it was sent to.
internal sealed class AttackPayload
{
	public int ijh;
	public int targetId;

	public int acil()
	{
		return targetId;
	}
}
