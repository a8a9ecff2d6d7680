/*
 * Sessions wait in a dictionary keyed by request id until a response carrying that id in parameter
 * 0 removes and completes them, or until a status other than Connect fails and drops them all. A
 * connect exception is retried up to ConnectionRetryCount times before the waiting sessions fail.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

// The game's Photon client: connects with the settings its subclass gives, sends the operations of the sessions
// registered with it (StartSession) and hands each response to the session whose request id it carries; Disconnect drops everything.
internal abstract class PhotonPeer2 : IPhotonPeerListener
{
	/// <summary>
	/// Set only by the base RegisterCustomTypes, so an override that skips base runs registration
	/// again on every Open.
	/// </summary>
	bool customTypesRegistered;
	readonly PhotonPeer peer;
	readonly bool encrypt;
	readonly Dictionary<string, OperationSession> sessions = new Dictionary<string, OperationSession>();
	int connectAttempts;

	internal event Action<EventData> EventReceived;

	protected PhotonPeer2(ConnectionProtocol protocol, bool encrypt)
	{
		peer = new PhotonPeer(this, protocol);
		this.encrypt = encrypt;
	}

	protected abstract string AppId();
	protected abstract string ServerAddress();
	protected abstract string LobbyAddress();
	protected abstract string ClientVersion();
	protected abstract int ConnectionRetryCount();
	protected abstract int ReceiveBufferSize();
	protected abstract int DisconnectTimeout();
	protected abstract int SendBufferSize();
	protected abstract int ChannelCount();
	protected abstract float PingIntervalSeconds();
	protected abstract byte MaxRetries();
	protected abstract byte Priority();
	protected abstract int KeepAliveInterval();

	protected virtual void RegisterCustomTypes()
	{
		customTypesRegistered = true;
	}

	public void StartSession(OperationSession session)
	{
		session.SetPeer(this);
		// A session reusing a request id replaces the earlier one, which can then no longer be
		// matched to a response.
		sessions[session.GetRequestId()] = session;
		// When not connected, nothing is sent here; the session hears of StatusCode.Connect
		// through OnStatusChanged.
		if (peer.PeerState == PeerStateValue.Connected)
			session.SendRequest();
		else
			Connect();
	}

	public void Disconnect()
	{
		sessions.Clear();
		peer.Disconnect();
	}

	public bool SendOperation(OperationRequest request, bool reliable)
	{
		return peer.OpCustom(request, reliable, 0, encrypt);
	}

	public void Connect()
	{
		// Resetting gives each Connect call a fresh retry budget; retries from OnStatusChanged
		// call Open and keep counting.
		connectAttempts = 0;
		Open();
	}

	public bool IsConnected()
	{
		return peer.PeerState == PeerStateValue.Connected;
	}

	void Open()
	{
		if (!customTypesRegistered)
			RegisterCustomTypes();
		peer.Connect(ServerAddress(), AppId());
	}

	public void OnOperationResponse(OperationResponse response)
	{
		OperationSession session;
		// Responses without a string in parameter 0, or with an unknown id, are ignored.
		string requestId = response.Parameters.ContainsKey(0) ? response.Parameters[0] as string : null;
		if (requestId != null && sessions.TryGetValue(requestId, out session))
		{
			// Removed before HandleResponse runs, so a session is handed at most one response.
			sessions.Remove(requestId);
			session.HandleResponse(response);
		}
	}

	public void OnStatusChanged(StatusCode statusCode)
	{
		// With a retry count of 2, the first two ExceptionOnConnect statuses reopen; the third
		// falls through and fails every waiting session.
		if (statusCode == StatusCode.ExceptionOnConnect && ++connectAttempts <= ConnectionRetryCount())
		{
			Open();
			return;
		}
		// Copied so that session callbacks that start or end sessions don't change the collection
		// being enumerated.
		OperationSession[] waiting = new List<OperationSession>(sessions.Values).ToArray();
		if (statusCode == StatusCode.Connect)
		{
			foreach (OperationSession session in waiting)
				session.OnStatusChanged(this, statusCode);
			return;
		}
		// Any other status, such as a disconnect, fails each waiting session with the server
		// address and status in the message.
		sessions.Clear();
		foreach (OperationSession session in waiting)
			session.OnFailed(false, new Exception("Photon connection to " + ServerAddress() + ": " + statusCode));
	}

	public void OnEvent(EventData eventData)
	{
		if (EventReceived != null)
			EventReceived(eventData);
	}
}
