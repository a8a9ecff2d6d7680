/*
 * Fixes the connection settings of a TCP PhotonPeer2 and looks up its addresses by name in a text
 * resource. The server address uses the name the subclass passes in, and the lobby address uses
 * "lobby". ConfiguredAddress loads and splits the resource on every call and returns the address
 * from the first matching line. If no line matches, it throws instead of returning null.
 */
using System;
using ExitGames.Client.Photon;
using UnityEngine;

// A Photon client of one of the game's servers, at the address its line of Resources/config/servers gives, with the
// game's connection settings.
internal abstract class ConfiguredPhotonClient : PhotonPeer2
{
	private readonly string _server;

	protected ConfiguredPhotonClient(string server) : base(ConnectionProtocol.Tcp, true)
	{
		_server = server;
	}

	protected override string AppId() { return StringLookup.Get(-1237744142); }
	protected override string ServerAddress() { return ConfiguredAddress(_server); }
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
			// Lines are split only on '\n', so Trim removes any trailing carriage return along
			// with other surrounding whitespace. Splitting on spaces and tabs with empty entries
			// removed turns "lobby", two tabs and a value into exactly two tokens.
			string[] parts = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines, one-word lines and lines with more than two tokens never match.
			if (parts.Length == 2 && parts[0] == server)
				return parts[1];
		}
		throw new Exception("No address for the " + server + " server in config/servers");
	}
}
