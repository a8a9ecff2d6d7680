// An invitation waiting for the player's answer: who sent it.
internal sealed class Invitation
{
	public string inviter;
}
