using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

// The player's friend list or party changed: the new friend list, as the friend list request answers it.
internal sealed class FriendListUpdatedHandler : EventHandlerBase<FriendListResponse>
{
	public override SocialEventCode GetEventCode()
	{
		return SocialEventCode.FriendListUpdated;
	}

	protected override void __n5f808cacc6c539c98c00823f(EventData eventData)
	{
		Broadcast(LoadFriendListRequest.Parse(eventData.Parameters));
	}
}
