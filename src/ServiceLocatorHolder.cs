/*
 * Lazily created singleton owning one service registry. Register starts a session on it,
 * GetRegistry and GetLookup return it cast to those two types, and Reset disconnects it.
 */
using Svelto.ServiceLayer;
using Svelto.ServiceLayer.Dispatcher;

sealed class ServiceLocatorHolder
{
    readonly PhotonPeer2 _registry;
    static ServiceLocatorHolder _instance;

    private ServiceLocatorHolder() 
    {
        _registry = new DefaultServiceRegistry();
    }

    static ServiceLocatorHolder()
    {
    }

	public static ServiceLocatorHolder GetInstance()
	{
		if (_instance == null)
            _instance = new ServiceLocatorHolder();

		return _instance;
	}

    public void Register(OperationSession session)
    {
        _registry.StartSession(session);
    }

    public DefaultServiceRegistry GetRegistry()
    {
        // The as-cast returns null if the registry is not of that type, and the same holds in
        // GetLookup.
        return _registry as DefaultServiceRegistry;
    }

	public IServiceLookup GetLookup()
	{
		return _registry as IServiceLookup;
	}

    internal static void Reset()
    {
        // If no instance exists yet, Reset first creates one with a fresh registry and then
        // disconnects it.
        GetInstance()._registry.Disconnect();
    }
}
