using Svelto.ServiceLayer.Dispatcher;

// The Photon client of the web-services server, which the game's service requests go through; its address is the
// "webservices" line of Resources/config/servers.
internal sealed class DefaultServiceRegistry : ConfiguredPhotonClient, IServiceLookup
{
	/// <summary>
	/// The server key is fixed, so every instance targets the same configured server.
	/// </summary>
	public DefaultServiceRegistry() : base("webservices")
	{
	}
}
