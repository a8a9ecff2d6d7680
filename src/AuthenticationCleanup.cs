// Hands the operation sessions of the game's web-service requests to the web-services Photon client.
internal sealed class AuthenticationCleanup
{
	/// <summary>
	/// Made lazily on first use. SetCacheDirty drops it so that GetInstance builds a fresh one.
	/// </summary>
	static AuthenticationCleanup instance;

	public static AuthenticationCleanup GetInstance()
	{
		if (instance == null)
			instance = new AuthenticationCleanup();
		return instance;
	}

	// The next request gets a new hand-over.
	public static void SetCacheDirty()
	{
		instance = null;
	}

	public void Send(OperationSession session)
	{
		ServiceLocatorHolder.GetInstance().Register(session);
	}
}
