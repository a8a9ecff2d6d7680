using ExitGames.Client.Photon;

namespace SinglePlayerServiceLayer.Photon
{
	// The Photon client of the single-player server ("singleplayer" in Resources/config/servers), whose events reach the
	// single-player event handlers.
	internal sealed class SinglePlayerPhotonClient : PhotonPeer2
	{
		public SinglePlayerPhotonClient() : base(ConnectionProtocol.Tcp, true)
		{
		}

		protected override string AppId() { return StringLookup.Get(-1237744142); }
		protected override string ServerAddress() { return DefaultServiceRegistry.ConfiguredAddress("singleplayer"); }
		protected override string LobbyAddress() { return DefaultServiceRegistry.ConfiguredAddress("lobby"); }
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
	}
}
