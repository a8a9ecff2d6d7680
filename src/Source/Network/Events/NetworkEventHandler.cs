/*
 * Turns connection callbacks into NetworkEvent dispatches on the message bus plus a console log
 * line. Joining a room also counts as connecting to the server and then sends a reliable
 * room-connected event through the sink; leaving a room is handled exactly like a disconnect.
 */
using Network.Events;

sealed class NetworkEventHandler : ITextNotifier, INetworkEventHandler
{
	public NetworkEventHandler(IMessageBus networkEventDispatcher, INetworkEventSink networkEventSink)
	{
		_networkEventDispatcher = networkEventDispatcher;
		_networkEventSink       = networkEventSink;
	}

	public void OnConnected()
	{
		_networkEventDispatcher.Dispatch(NetworkEvent.OnConnectedToServer);

		Utility.Console.Log(StringLookup.Get(-1237748426));
	}

    public void OnJoinedRoom(string roomName, int playerCount, NetworkConfig config)
    {
        Utility.Console.Log(StringLookup.Get(-1237748454));
        OnConnected();
        // Sent after OnConnected, so bus listeners see the server connection before the room event
        // goes out.
        _networkEventSink.SendReliableByIndex(NetworkEvent.OnConnectedToRoom, 255, new WeaponTarget(255));
	}

    public void OnRoomLeft()
    {
        OnDisconnected();
    }

    public void OnConnectFailed(string lastNetworkError)
	{
		// The last error text is passed as the only dispatch argument.
		_networkEventDispatcher.DispatchWithArguments(NetworkEvent.OnFailedToConnectToServer, new object[] { lastNetworkError });

		Utility.Console.Log(StringLookup.Get(-1237748440));
	}
	
	public void OnConnectionLost()
	{
		_networkEventDispatcher.Dispatch(NetworkEvent.OnConnectionLost);

		Utility.Console.Log(StringLookup.Get(-1237748416));
	}
	
	public void OnDisconnected()
	{
		_networkEventDispatcher.Dispatch(NetworkEvent.OnDisconnectedFromServer);

		Utility.Console.Log(StringLookup.Get(-1237748354));
	}

    public void NotifyText(string nickName, int memberCount)
    {
    }

	readonly IMessageBus       _networkEventDispatcher;
	readonly INetworkEventSink _networkEventSink;
}
