using System;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer.Dispatcher;
using UnityEngine;

// The Photon client of the web-services server, which the game's service requests go through; its address is the
// "webservices" line of Resources/config/servers.
internal sealed class DefaultServiceRegistry : PhotonPeer2, IServiceLookup
{
	public DefaultServiceRegistry() : base(ConnectionProtocol.Tcp, true)
	{
	}

	protected override string AppId() { return StringLookup.Get(-1237744142); }
	protected override string ServerAddress() { return ConfiguredAddress("webservices"); }
	protected override string LobbyAddress() { return ConfiguredAddress("lobby"); }
	protected override string ClientVersion() { return StringLookup.Get(-1237744704); }
	protected override int ConnectionRetryCount() { return 3; }
	protected override int ReceiveBufferSize() { return 200; }
	protected override int DisconnectTimeout() { return 30000; }
	protected override int SendBufferSize() { return 200; }
	protected override int ChannelCount() { return 1; }
	protected override float PingIntervalSeconds() { return 0f; }
	protected override byte MaxRetries() { return 8; }
	protected override byte Priority() { return 50; }
	protected override int KeepAliveInterval() { return 10000; }

	internal static string ConfiguredAddress(string server)
	{
		foreach (string line in ((TextAsset)Resources.Load("config/servers")).text.Split('\n'))
		{
			string[] parts = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 2 && parts[0] == server)
				return parts[1];
		}
		throw new Exception("No address for the " + server + " server in config/servers");
	}
}
