// Stand-in for the Photon client library (ExitGames.Client.Photon): operations, responses, events, Hashtable and a peer that talks to the in-process game servers (stubs/GameServer).
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	public enum ConnectionProtocol : byte { Udp = 0, Tcp = 1 }
	public enum StatusCode { ExceptionOnConnect = 1023, Connect = 1024, Disconnect = 1025, DisconnectByServer = 1041 }
	public enum PeerStateValue : byte { Disconnected = 0, Connecting = 1, Connected = 3 }
	public delegate byte[] SerializeMethod(object customObject);
	public delegate object DeserializeMethod(byte[] serializedCustomObject);
	// Photon's Hashtable answers null for a missing key.
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get { object value; return TryGetValue(key, out value) ? value : null; }
			set { base[key] = value; }
		}
	}
	public class OperationRequest
	{
		public byte OperationCode;
		public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();
	}
	public class OperationResponse
	{
		public byte OperationCode;
		public short ReturnCode;
		public string DebugMessage;
		public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();
		public object this[byte parameterCode]
		{
			get { object value; return Parameters.TryGetValue(parameterCode, out value) ? value : null; }
			set { Parameters[parameterCode] = value; }
		}
	}
	public class EventData
	{
		public byte Code;
		public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();
		public object this[byte key]
		{
			get { object value; return Parameters.TryGetValue(key, out value) ? value : null; }
			set { Parameters[key] = value; }
		}
	}
	public interface IPhotonPeerListener
	{
		void OnOperationResponse(OperationResponse operationResponse);
		void OnStatusChanged(StatusCode statusCode);
		void OnEvent(EventData eventData);
	}
	// The wire is in process: a server reached by address answers at once, and values of registered custom types cross
	// it through their serialize/deserialize methods, as they would over a socket. What arrives (answers, events, status
	// changes) is kept and handed to the listeners, in order, at the start of the next frame the host runs; an exception
	// thrown by a listener is logged, as Unity logs one thrown in the update that services the peer. The peer is Connecting
	// from Connect until its Connect status is handed over, and sends operations only when Connected.
	public class PhotonPeer
	{
		static readonly Dictionary<Type, KeyValuePair<SerializeMethod, DeserializeMethod>> customTypes = new Dictionary<Type, KeyValuePair<SerializeMethod, DeserializeMethod>>();
		static readonly List<Action> arrived = new List<Action>();
		internal static void DeliverArrived()
		{
			Action[] due = arrived.ToArray();
			arrived.Clear();
			foreach (Action deliver in due)
			{
				try { deliver(); }
				catch (Exception e) { UnityEngine.Debug.LogException(e); }
			}
		}
		internal static void ForgetArrived() { arrived.Clear(); }
		readonly IPhotonPeerListener listener;
		GameServer.Server server;
		bool connected;
		public PeerStateValue PeerState { get { return server == null ? PeerStateValue.Disconnected : connected ? PeerStateValue.Connected : PeerStateValue.Connecting; } }
		/// <summary>
		/// The protocol is ignored here, although Photon chooses between UDP and TCP by it.
		/// </summary>
		public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType) { this.listener = listener; }
		/// <summary>
		/// Only the type is checked for a duplicate here and the code is ignored, although Photon
		/// also refuses a code that is already registered.
		/// </summary>
		public static bool RegisterType(Type customType, byte code, SerializeMethod serializeMethod, DeserializeMethod constructor)
		{
			if (customTypes.ContainsKey(customType)) return false;
			customTypes[customType] = new KeyValuePair<SerializeMethod, DeserializeMethod>(serializeMethod, constructor);
			return true;
		}
		public virtual bool Connect(string serverAddress, string applicationName)
		{
			if (server != null) return false;
			GameServer.Server reached = GameServer.Server.At(serverAddress);
			if (reached == null || reached.Closed) { arrived.Add(() => listener.OnStatusChanged(StatusCode.ExceptionOnConnect)); return false; }
			server = reached;
			if (!server.peers.Contains(this)) server.peers.Add(this);
			arrived.Add(() =>
			{
				if (server != reached) return;
				connected = true;
				listener.OnStatusChanged(StatusCode.Connect);
			});
			return true;
		}
		public virtual void Disconnect()
		{
			if (server == null) return;
			server.peers.Remove(this);
			server = null;
			connected = false;
			arrived.Add(() => listener.OnStatusChanged(StatusCode.Disconnect));
		}
		/// <summary>
		/// Reliability, channel and encryption are ignored here, although in Photon an unreliable
		/// operation may be lost.
		/// </summary>
		public virtual bool OpCustom(OperationRequest operationRequest, bool sendReliable, byte channelId, bool encrypt)
		{
			if (!connected) return false;
			OperationRequest sent = new OperationRequest { OperationCode = operationRequest.OperationCode, Parameters = Wire(operationRequest.Parameters) };
			OperationResponse response = server.Handle(sent);
			OperationResponse received = new OperationResponse { OperationCode = response.OperationCode, ReturnCode = response.ReturnCode, DebugMessage = response.DebugMessage, Parameters = Wire(response.Parameters) };
			arrived.Add(() => listener.OnOperationResponse(received));
			return true;
		}
		// The program starts again: the connection is gone with no status to hand over.
		internal void Forget() { server = null; connected = false; }
		internal void Drop()
		{
			Forget();
			arrived.Add(() => listener.OnStatusChanged(StatusCode.DisconnectByServer));
		}
		internal void Deliver(EventData eventData)
		{
			EventData received = new EventData { Code = eventData.Code, Parameters = Wire(eventData.Parameters) };
			arrived.Add(() => listener.OnEvent(received));
		}
		static Dictionary<byte, object> Wire(Dictionary<byte, object> parameters)
		{
			Dictionary<byte, object> copy = new Dictionary<byte, object>();
			foreach (KeyValuePair<byte, object> p in parameters) copy[p.Key] = Wire(p.Value);
			return copy;
		}
		static object Wire(object value)
		{
			if (value == null) return null;
			KeyValuePair<SerializeMethod, DeserializeMethod> methods;
			if (customTypes.TryGetValue(value.GetType(), out methods)) return methods.Value(methods.Key(value));
			Array array = value as Array;
			if (array != null && customTypes.ContainsKey(value.GetType().GetElementType()))
			{
				Array copy = Array.CreateInstance(value.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Wire(array.GetValue(i)), i);
				return copy;
			}
			return value;
		}
	}
}
