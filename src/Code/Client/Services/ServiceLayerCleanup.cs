// The social service layer's local state: the friend list last sent to the server is kept as the current one.
internal sealed class ServiceLayerCleanup
{
	static ServiceLayerCleanup instance;

	public static ServiceLayerCleanup Instance()
	{
		if (instance == null)
			instance = new ServiceLayerCleanup();
		return instance;
	}

	public void UpdateCache(FriendListResponse response)
	{
		FriendsList.currentPlatoon = response;
	}
}
