/*
 * Inject stores the answer table and CreateOperationRequest puts that same dictionary into the
 * request, so Inject must come first. A plain IServiceAnswer is wrapped: on success the response
 * is dropped and succeed is called only if set, while failed is passed on unchanged.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

// Sends the player's answers to invitations (operation 151, an inviter -> accepted table in parameter 1).
internal sealed class SubmitInvitationsRequest : CompletableTask<OperationResponse>, IAnswerOnComplete
{
	Dictionary<string, bool> responses;

	public SubmitInvitationsRequest() : base("strSocialError", "strUnableAnswerInvitations", 0)
	{
	}

	public void Inject(Dictionary<string, bool> invitationResponses)
	{
		responses = invitationResponses;
	}

	public IServiceRequest SetAnswer(IServiceAnswer answer)
	{
		return SetAnswer(new ServiceAnswer<OperationResponse>(delegate { if (answer.succeed != null) answer.succeed(); }, answer.failed));
	}

	protected override byte GetOperationCode()
	{
		return 151;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		OperationRequest request = new OperationRequest();
		request.Parameters[1] = responses;
		return request;
	}

	protected override OperationResponse ParseResponse(OperationResponse response)
	{
		return response;
	}
}
