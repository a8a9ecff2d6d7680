/*
 * Decides whether a game mode can be entered, from the player's platoon membership and progression
 * level. After injection it requests the friend list once and also subscribes to later friend-list
 * changes; both paths overwrite the same field, so the newest response wins. The subscription
 * provider is disposed when the framework is destroyed.
 */
using System;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class GameModeAvailabilityController : IWaitForFrameworkDestruction, IDependenciesInjectedListener
{
    private FriendListResponse friendList;

    private Provider provider;

    private FriendRequestFactory requestFactory;

    private PlayerProfile profile;

    private ServiceContainer serviceContainer;

    public GameModeAvailabilityController() {}

    void IDependenciesInjectedListener.OnDependenciesInjected()
    {
        this.LoadFriendList(new Action<FriendListResponse>(this.OnFriendListLoaded));
        this.provider = this.ServiceContainer.CreateProvider();
        this.provider.Subscribe<bmf, FriendListResponse>(new Action<FriendListResponse>(this.OnFriendListChanged), null);
    }

    [Svelto.IoC.Inject]
    internal FriendRequestFactory RequestFactory
    {
        private get
        {
            return this.requestFactory;
        }
        set
        {
            this.requestFactory = value;
        }
    }

    [Svelto.IoC.Inject]
    internal PlayerProfile ProgressionStore
    {
        private get
        {
            return this.profile;
        }
        set
        {
            this.profile = value;
        }
    }

    [Svelto.IoC.Inject]
    internal ServiceContainer ServiceContainer
    {
        private get
        {
            return this.serviceContainer;
        }
        set
        {
            this.serviceContainer = value;
        }
    }

    /// <summary>
    /// Platoon membership overrides level: a player in a platoon gets PlatoonLocked even at a high
    /// level. Until a friend list arrives that check is skipped. Otherwise level 5 or more is
    /// Available and level 4 is Locked.
    /// </summary>
    public GameModeAvailabilityState GetAvailability()
    {
        if (this.friendList != null && this.friendList.IsInPlatoon())
        {
            return GameModeAvailabilityState.PlatoonLocked;
        }
        GameModeAvailabilityState state;
        if (this.ProgressionStore.GetProgression().level >= 5u)
        {
            state = GameModeAvailabilityState.Available;
        }
        else
        {
            state = GameModeAvailabilityState.Locked;
        }
        return state;
    }

    /// <summary>
    /// Nulling the provider makes a second call a no-op.
    /// </summary>
    public void OnFrameworkDestroyed()
    {
        if (this.provider != null)
        {
            this.provider.Dispose();
            this.provider = null;
        }
    }

    private void OnFriendListChanged(FriendListResponse response)
    {
        this.friendList = response;
    }

    private void LoadFriendList(Action<FriendListResponse> onLoaded)
    {
        this.RequestFactory.Create<FriendsListRequest>().SetAnswer(new ServiceAnswer<FriendListResponse>(onLoaded, new Action<ServiceBehaviour>(this.OnRequestFailed))).Execute();
    }

    /// <summary>
    /// A failed load is only logged; friendList stays null until a change arrives, so
    /// GetAvailability falls back to the level check.
    /// </summary>
    private void OnRequestFailed(ServiceBehaviour behaviour)
    {
        ErrorLogger.Log(behaviour.errorTitle, behaviour.errorBody, null, null);
    }

    private void OnFriendListLoaded(FriendListResponse response)
    {
        this.friendList = response;
    }
}
