using ExitGames.Client.Photon;

// The network settings the lobby sends for a battle connection.
internal sealed class NetworkConfig
{
	public readonly Hashtable Settings;

	public NetworkConfig(Hashtable settings)
	{
		Settings = settings;
	}
}
