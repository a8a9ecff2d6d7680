// The social service layer: its Photon client, and the friend list last sent to the server kept as the current one.
internal sealed class ServiceLayerCleanup
{
	static ServiceLayerCleanup instance;
	readonly PhotonPeer2 peer = new PhotonPeerSettings();

	/// <summary>
	/// Created on the first call; the same instance is returned after that.
	/// </summary>
	public static ServiceLayerCleanup GetInstance()
	{
		if (instance == null)
			instance = new ServiceLayerCleanup();
		return instance;
	}

	public PhotonPeer2 GetPeer()
	{
		return peer;
	}

	public void UpdateCache(FriendListResponse response)
	{
		// The passed object itself becomes the current party, so later changes to it show there.
		FriendsList.currentPlatoon = response;
	}

	// Forgets the current party kept for the session.
	public static void ClearQueue()
	{
		FriendsList.currentPlatoon = null;
	}
}
