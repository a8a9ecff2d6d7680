// The battle session: ReleaseRoom lets go of the game-server room the battle was played in.
internal sealed class SessionService
{
	public void ReleaseRoom()
	{
		// After this, SessionState holds no host name or room id.
		SessionState.HostName = null;
		SessionState.RoomId = null;
	}
}
