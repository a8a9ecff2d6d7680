using Svelto.ServiceLayer;

// The social service requests: each request type and the class that answers it.
internal sealed class FriendRequestFactory : ServiceRequestFactory
{
	public FriendRequestFactory()
	{
		AddRelation<FetchInvitationsRequest, FetchInvitationsRequest>();
		AddRelation<SubmitInvitationsRequest, SubmitInvitationsRequest>();
	}
}
