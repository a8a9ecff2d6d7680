// Stops the network work of the social server's client when the scene that used it goes: its queued operations and connection.
internal static class NetworkCleanup
{
	public static void ClearTask()
	{
		ServiceLayerCleanup.GetInstance().GetPeer().Disconnect();
	}
}
