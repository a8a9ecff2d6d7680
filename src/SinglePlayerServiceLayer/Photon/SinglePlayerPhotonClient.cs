namespace SinglePlayerServiceLayer.Photon
{
	// The Photon client of the single-player server ("singleplayer" in Resources/config/servers), whose events reach the
	// single-player event handlers.
	internal sealed class SinglePlayerPhotonClient : ConfiguredPhotonClient
	{
		public SinglePlayerPhotonClient() : base("singleplayer")
		{
		}
	}
}
