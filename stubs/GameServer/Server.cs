// Stand-in for the game's servers (web services, lobby, social, chat, single-player, game): in-process Photon servers that
// answer each operation from the handlers a test or the example registers, and push events to the connected clients.
// They have no game rules of their own. Their addresses come from Resources/config/servers.txt beside the program
// (shipped from src/Resources/config/servers.txt; one "name address" a line); a Photon peer reaches the server registered
// for the address it connects to.
// API:
//   Server.Get(name)                    the server of that name in servers.txt (webservices, lobby, social, chat, singleplayer, game)
//   server.On(opCode, handler)          answer operation opCode with handler(request); the response's OperationCode and its
//                                       parameter 0 (the request id the client matches answers by) are filled in when left out;
//                                       gives back the handler it replaces (null if none)
//   server.Push(eventData)              send an event to every peer connected to this server
//   server.Received                     the operations received, in order
//   server.Closed = true                drop every connected peer (each told StatusCode.DisconnectByServer) and refuse new
//                                       connections (ExceptionOnConnect) until set false again
//   server.Address, server.Name
//   Server.ResetAll()                   forget every handler, received operation and connection, and open every server
// An operation with no handler gets ReturnCode -2 (operation invalid).
using System;
using System.Collections.Generic;
using System.IO;
using ExitGames.Client.Photon;

namespace GameServer
{
	public sealed class Server
	{
		static Dictionary<string, Server> servers;
		readonly Dictionary<byte, Func<OperationRequest, OperationResponse>> handlers = new Dictionary<byte, Func<OperationRequest, OperationResponse>>();
		internal readonly List<PhotonPeer> peers = new List<PhotonPeer>();
		public readonly List<OperationRequest> Received = new List<OperationRequest>();
		bool closed;
		public bool Closed
		{
			get { return closed; }
			set { closed = value; if (value) foreach (PhotonPeer peer in peers.ToArray()) { peers.Remove(peer); peer.Drop(); } }
		}
		public string Name { get; }
		public string Address { get; }
		Server(string name, string address) { Name = name; Address = address; }
		static Dictionary<string, Server> All()
		{
			if (servers == null)
			{
				servers = new Dictionary<string, Server>();
				foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "config", "servers.txt")))
				{
					string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
					if (parts.Length == 2) servers[parts[0]] = new Server(parts[0], parts[1]);
				}
			}
			return servers;
		}
		public static Server Get(string name) { return All()[name]; }
		internal static Server At(string address)
		{
			foreach (Server server in All().Values) if (server.Address == address) return server;
			return null;
		}
		public static void ResetAll()
		{
			foreach (Server server in All().Values)
			{
				foreach (PhotonPeer peer in server.peers) peer.Forget();
				server.handlers.Clear(); server.Received.Clear(); server.peers.Clear(); server.closed = false;
			}
		}
		public Func<OperationRequest, OperationResponse> On(byte opCode, Func<OperationRequest, OperationResponse> handler)
		{
			Func<OperationRequest, OperationResponse> previous;
			handlers.TryGetValue(opCode, out previous);
			handlers[opCode] = handler;
			return previous;
		}
		public void Push(EventData eventData)
		{
			foreach (PhotonPeer peer in peers.ToArray()) peer.Deliver(eventData);
		}
		internal OperationResponse Handle(OperationRequest request)
		{
			Received.Add(request);
			Func<OperationRequest, OperationResponse> handler;
			OperationResponse response = handlers.TryGetValue(request.OperationCode, out handler) ? handler(request)
				: new OperationResponse { ReturnCode = -2, DebugMessage = Name + " has no handler for operation " + request.OperationCode };
			response.OperationCode = request.OperationCode;
			object requestId;
			if (!response.Parameters.ContainsKey(0) && request.Parameters.TryGetValue(0, out requestId)) response.Parameters[0] = requestId;
			return response;
		}
	}
}
