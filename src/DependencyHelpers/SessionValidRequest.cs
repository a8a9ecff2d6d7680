using ExitGames.Client.Photon;
using WebServices;

// Asks the web services whether the player's session is still valid.
internal sealed class SessionValidRequest : ServiceRequestBase<bool>
{
	public SessionValidRequest() : base(StringLookup.Get(-1237742382), StringLookup.Get(-1237801920), 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 190;
	}

	protected override bool ParseResponse(OperationResponse response)
	{
		// Response parameter 1 must hold a bool; otherwise the unboxing cast throws.
		return (bool)response.Parameters[1];
	}
}
