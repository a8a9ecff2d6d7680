// The battle session: afdv lets go of the game-server room the battle was played in.
internal sealed class SessionService
{
	public void afdv()
	{
		SessionState.HostName = null;
		SessionState.RoomId = null;
	}
}
