/*
 * The task builds a request that carries only the refresh flag. The flag stays false unless
 * SetForceRefresh is called before the request is sent. The task parses the inviter names in the
 * response into one Invitation each, in the server's order.
 */
using ExitGames.Client.Photon;

// The player's pending invitations (operation 180, the inviters in parameter 1); parameter 2 asks the server to refresh them.
internal sealed class FetchInvitationsRequest : CompletableTask<Invitation[]>
{
	bool forceRefresh;

	public FetchInvitationsRequest() : base("strSocialError", "strUnableLoadInvitations", 0)
	{
	}

	public void SetForceRefresh(bool force)
	{
		forceRefresh = force;
	}

	protected override byte GetOperationCode()
	{
		return 180;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		OperationRequest request = new OperationRequest();
		request.Parameters[2] = forceRefresh;
		return request;
	}

	protected override Invitation[] ParseResponse(OperationResponse response)
	{
		// An empty inviter array gives an empty result.
		string[] inviters = (string[])response.Parameters[1];
		Invitation[] invitations = new Invitation[inviters.Length];
		for (int i = 0; i < inviters.Length; i++)
			invitations[i] = new Invitation { inviter = inviters[i] };
		return invitations;
	}
}
