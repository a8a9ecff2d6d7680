/*
 * Sends events through one UDP Photon peer and runs the registered command for each incoming
 * event. If the peer is not connected, Send queues the request with its reliability flag and
 * starts a connect. OnStatusChanged flushes that queue once Connect is reported, then tells the
 * connection handler. The connection field must be set before any status change arrives, since
 * each handled status calls it.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Network.Events;
using Svelto.Command;

// The game's network event channel to the game server (the "game" line of Resources/config/servers). An event goes as a
// Photon RaiseEvent operation: 244 the event code, 245 the payload's Serialize() bytes, 252 the indices sent with it;
// the Alt forms go unreliably. Events the server sends run the command registered for their code with their payload.
// The connection's status changes (connected, refused, dropped by the server, closed) go to the network event handler;
// events raised before the connection is made go once it is.
internal sealed class CommandBus : INetworkEventSink, IPhotonPeerListener
{
	/// <summary>
	/// These are Photon parameter keys. RaiseEvent is the operation code, and Sender is read only
	/// from incoming events.
	/// </summary>
	const byte RaiseEvent = 253, Code = 244, Data = 245, Indices = 252, Sender = 254;
	readonly PhotonPeer peer;
	/// <summary>
	/// Requests made while disconnected, kept in send order, each with its reliability flag.
	/// </summary>
	readonly List<KeyValuePair<OperationRequest, bool>> waiting = new List<KeyValuePair<OperationRequest, bool>>();
	/// <summary>
	/// One command per event code, and registering again replaces the earlier one. The Type is the
	/// payload class built from the incoming bytes.
	/// </summary>
	readonly Dictionary<NetworkEvent, KeyValuePair<Type, ICommand>> listeners = new Dictionary<NetworkEvent, KeyValuePair<Type, ICommand>>();
	internal NetworkEventHandler connection;

	public CommandBus()
	{
		peer = new PhotonPeer(this, ConnectionProtocol.Udp);
	}

	public void SendReliable(NetworkEvent networkEvent, SerializableData data) { Send(networkEvent, null, data, true); }

	public void SendReliableByIndex(NetworkEvent networkEvent, int index, SerializableData data) { Send(networkEvent, new[] { index }, data, true); }

	public void SendReliableByIndices(NetworkEvent networkEvent, int[] indices, SerializableData data) { Send(networkEvent, indices, data, true); }

	public void SendUnreliable(NetworkEvent networkEvent, SerializableData data) { Send(networkEvent, null, data, false); }

	public void SendUnreliableByIndex(NetworkEvent networkEvent, int index, SerializableData data) { Send(networkEvent, new[] { index }, data, false); }

	public void HandleEventAltTwo(NetworkEvent networkEvent, int index, SerializableData data) { Send(networkEvent, new[] { index }, data, false); }

	public void HandleEventAltThree(NetworkEvent networkEvent, int index, SerializableData data) { Send(networkEvent, new[] { index }, data, false); }

	public void SendUnreliableByIndices(NetworkEvent networkEvent, int[] indices, SerializableData data) { Send(networkEvent, indices, data, false); }

	void Send(NetworkEvent networkEvent, int[] indices, SerializableData data, bool reliable)
	{
		OperationRequest request = new OperationRequest { OperationCode = RaiseEvent };
		request.Parameters[Code] = (byte)networkEvent;
		request.Parameters[Data] = data.Serialize();
		if (indices != null)
			request.Parameters[Indices] = indices;
		// Every send made while not connected calls Connect, not only the first.
		if (peer.PeerState == PeerStateValue.Connected)
			peer.OpCustom(request, reliable, 0, false);
		else
		{
			waiting.Add(new KeyValuePair<OperationRequest, bool>(request, reliable));
			peer.Connect(DefaultServiceRegistry.ConfiguredAddress("game"), StringLookup.Get(-1237744142));
		}
	}

	public void RegisterCommand(NetworkEvent networkEvent, ICommand command) { RegisterCommand<SerializableData>(networkEvent, command); }

	/// <summary>
	/// T is the class that ReceiveRawEvent creates with Activator.CreateInstance, passing the
	/// payload bytes as its one argument.
	/// </summary>
	public void RegisterCommand<T>(NetworkEvent networkEvent, ICommand command) where T : SerializableData
	{
		listeners[networkEvent] = new KeyValuePair<Type, ICommand>(typeof(T), command);
	}

	public void ReceiveRawEvent<T>(NetworkEvent networkEvent, T sender, byte[] payload)
	{
		KeyValuePair<Type, ICommand> listener;
		if (!listeners.TryGetValue(networkEvent, out listener))
			return;
		// Only commands that implement IInjectableCommand<object> receive the payload object, and
		// the rest just execute. Events with no registered command are dropped.
		IInjectableCommand<object> injectable = listener.Value as IInjectableCommand<object>;
		if (injectable != null)
			injectable.Inject(Activator.CreateInstance(listener.Key, payload));
		listener.Value.Execute();
	}

	public void OnEvent(EventData eventData) { ReceiveRawEvent((NetworkEvent)eventData.Code, eventData[Sender], (byte[])eventData[Data]); }

	public void OnOperationResponse(OperationResponse response)
	{
		// A non-zero return code is only logged.
		if (response.ReturnCode != 0)
			Utility.Console.LogError(response.DebugMessage, false);
	}

	public void OnStatusChanged(StatusCode statusCode)
	{
		if (statusCode == StatusCode.Connect)
		{
			// Queued requests go out in their original order and reliability before the handler
			// hears of the connection. Status codes not listed below are ignored.
			foreach (KeyValuePair<OperationRequest, bool> request in waiting)
				peer.OpCustom(request.Key, request.Value, 0, false);
			waiting.Clear();
			connection.OnConnected();
		}
		else if (statusCode == StatusCode.ExceptionOnConnect)
			connection.OnConnectFailed(statusCode.ToString());
		else if (statusCode == StatusCode.DisconnectByServer)
			connection.OnConnectionLost();
		else if (statusCode == StatusCode.Disconnect)
			connection.OnDisconnected();
	}
}
