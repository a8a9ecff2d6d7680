using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

// The player's friend list or party changed: the new friend list, as the friend list request answers it.
internal sealed class FriendListUpdatedHandler : EventHandlerBase<FriendListResponse>
{
	public override SocialEventCode GetEventCode()
	{
		return SocialEventCode.FriendListUpdated;
	}

	protected override void HandleEvent(EventData eventData)
	{
		// Reuses the request's parser, so the event and the friend list response share one
		// parameter layout.
		Broadcast(LoadFriendListRequest.Parse(eventData.Parameters));
	}
}
