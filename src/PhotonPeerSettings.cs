/*
 * Configures the Photon peer for a TCP connection. The app id, server and lobby addresses and
 * client version come from string lookups, and the retry, buffer, timeout, keep-alive and priority
 * values are fixed. RegisterCustomTypes adds Friend under type code 0 and PartyStatus under code 1
 * before the base registrations run.
 */
using ExitGames.Client.Photon;
using Utility;

internal sealed class PhotonPeerSettings : PhotonPeer2
{
	public PhotonPeerSettings() : base(ConnectionProtocol.Tcp, true)
	{
	}

	protected override string AppId()
	{
		return StringLookup.Get(-1237744142);
	}

	protected override string ServerAddress()
	{
		return StringLookup.Get(-1237784372);
	}

	protected override string LobbyAddress()
	{
		return StringLookup.Get(-1237784346);
	}

	protected override string ClientVersion()
	{
		return StringLookup.Get(-1237744704);
	}

	protected override int ConnectionRetryCount()
	{
		return 100;
	}

	protected override int ReceiveBufferSize()
	{
		return 200;
	}

	protected override int DisconnectTimeout()
	{
		return 30000;
	}

	protected override int SendBufferSize()
	{
		return 200;
	}

	protected override int ChannelCount()
	{
		return 1;
	}

	protected override float PingIntervalSeconds()
	{
		return 0f;
	}

	protected override byte MaxRetries()
	{
		return 8;
	}

	protected override byte Priority()
	{
		return 50;
	}

	protected override int KeepAliveInterval()
	{
		return 10000;
	}

	protected override void RegisterCustomTypes()
	{
		Console.Log(StringLookup.Get(-1237784559));
		// Photon custom type codes must match on both ends, so codes 0 and 1 cannot be changed on
		// one side only.
		PhotonPeer.RegisterType(typeof(Friend), 0, Friend.Serialize, Friend.Deserialize);
		// PartyStatus goes through the protobuf serializer, while Friend supplies its own methods.
		PhotonPeer.RegisterType(typeof(PartyStatus), 1, Services.ProtobufSerialization.Serialize, Services.ProtobufSerialization.Deserialize<PartyStatus>);
		base.RegisterCustomTypes();
	}
}
