/*
 * Chooses the login overlay. It builds a SteamLoginController when the Steam service is ready and
 * the Steam overlay is enabled. Otherwise it builds a LoginOverlay around a GameObject made from a
 * name returned by StringLookup. Dependencies are injected into whichever one is chosen before it
 * is returned.
 */
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

internal sealed class OverlayFactoryProvider
{
    IMonoBehaviourFactory _monoBehaviourFactory;
    IGameObjectFactory _gameObjectFactory;
    IContainer _dependencyContainer;

    [Inject]
    internal IMonoBehaviourFactory MonoBehaviourFactory
    {
        private get { return _monoBehaviourFactory; }
        set { _monoBehaviourFactory = value; }
    }

    [Inject]
    internal IGameObjectFactory GameObjectFactory
    {
        private get { return _gameObjectFactory; }
        set { _gameObjectFactory = value; }
    }

    [Inject]
    internal IContainer DependencyContainer
    {
        private get { return _dependencyContainer; }
        set { _dependencyContainer = value; }
    }

    public ILoginOverlay CreateOverlay()
    {
        ILoginOverlay overlay;
        // && short-circuits, so SteamUtils is queried only after the Steam service reports ready.
        if (SteamService.GetInstance().IsReady() && Steamworks.SteamUtils.IsOverlayEnabled())
        {
            overlay = new SteamLoginController();
        }
        else
        {
            GameObject overlayObject = GameObjectFactory.Build(StringLookup.Get(-1237774897));
            overlay = new LoginOverlay(overlayObject);
        }
        // Runs for both branches, so callers always get an overlay with its dependencies set.
        DependencyContainer.Inject<ILoginOverlay>(overlay);
        return overlay;
    }
}
