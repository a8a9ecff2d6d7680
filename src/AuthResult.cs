/// <summary>
/// Holds a session id, player id and account level, all fixed at construction.
/// </summary>
internal sealed class AuthResult
{
	public readonly long SessionId;
	public readonly int PlayerId;
	public readonly int AccountLevel;

	public AuthResult(long sessionId, int playerId, int accountLevel)
	{
		SessionId = sessionId;
		PlayerId = playerId;
		AccountLevel = accountLevel;
	}
}
