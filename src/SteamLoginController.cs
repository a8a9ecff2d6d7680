/*
 * Opens a web page in the Steam overlay and tells listeners when the overlay closes. OpenPage
 * shows a loading screen and sends a login page request with the user's name, build number, Steam
 * id and the url. On success it opens the overlay to the page given by the result tag. A one-time
 * Steam callback watches for the overlay deactivating. When it does, retrying is switched off and
 * the listeners are raised, which also happens on request failure.
 */
using System;
using System.Runtime.CompilerServices;
using Steamworks;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.Tasks;
using UnityEngine;

sealed class SteamLoginController : ILoginOverlay
{
    Callback<GameOverlayActivated_t> _callback;

    bool _isOpen = false;

    GameObject       _loading;
    ITaskRoutine     _task;
    Action _eventSteamOverlayToggled;

    PurchaseRetryTicker _session;
    IGameObjectFactory _factory;
    /// <summary>
    /// Shared across instances, so the listener delegate always has at least one target and can be
    /// invoked without a null check.
    /// </summary>
    private static Action _noop;

    public SteamLoginController()
    {
        if (_noop == null) { _noop = new Action(Noop); }
        _eventSteamOverlayToggled = _noop;
    }

    // Event methods
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddLoginListener(Action listener)
    {
        _eventSteamOverlayToggled += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveLoginListener(Action listener)
    {
        _eventSteamOverlayToggled -= listener;
    }

    //Service Interface methods

    void IWebPageOverlay.OpenPage(string url) //open steam overlay
    {
        // The Steam callback is registered only once per controller, however many pages are
        // opened.
        if (this._callback == null)
            this._callback = Callback<GameOverlayActivated_t>.Create(delegate(GameOverlayActivated_t overlay)
            {
                Utility.Console.Log(StringLookup.Get(-1237749059) + overlay.m_bActive);
                // A zero active flag means the overlay was just closed. Activation events are only
                // logged.
                if (overlay.m_bActive == 0)
                {
                    Session.SetRetrying(false);
                    _eventSteamOverlayToggled();
                }
            });

        ShowGameLoading();
        this._isOpen = true;
        var steamReady = SteamService.GetInstance().IsReady();
        // When Steam isn't ready, the request still goes out with Steam id 0.
        this._task = new LoginRequest().RequestPage(Authentication.User.Instance().Username, steamReady, steamReady ? SteamUser.GetSteamID().m_SteamID : 0, Authentication.User.Instance().UserBuildNo, url,
                (eventData, tag) => { SteamFriends.ActivateGameOverlayToWebPage(tag); }, OnError);
    }

    void IWebPageOverlay.Close()
    {
        this._isOpen = false;
        // Stops the page request. If the overlay has already opened, it is not closed here.
        this._task.Stop();
        HideGameLoading();
    }

    bool IWebPageOverlay.IsOpen()
    {
     return this._isOpen;
    }

    [Inject]
    public PurchaseRetryTicker Session
    {
        private get { return _session; }
        set { _session = value; }
    }

    [Inject]
    public IGameObjectFactory GameObjectFactory
    {
        private get { return _factory; }
        set { _factory = value; }
    }

    void ShowGameLoading()
    {
        // The loading object is built on first use and reused afterwards; its text is refreshed
        // each time it is shown.
        if (this._loading == null)
            this._loading = GameObjectFactory.Build(StringLookup.Get(-1237713415));
        this._loading.GetComponent<GenericLoadingScreen>().text = StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237748882));
        this._loading.gameObject.SetActive(true);
    }

    void HideGameLoading()
    {
        // Assumes ShowGameLoading has already built the loading object.
        this._loading.gameObject.SetActive(false);
    }

    static void Noop()
    {
    }

    private void OnError(Exception a)
    {
        // Listeners are raised before the error dialogue, just as when the overlay closes
        // normally.
        this._eventSteamOverlayToggled();

        // No exception text is passed, so only the dialogue message is logged, and it is logged
        // remotely.
        ErrorDialogueService.ShowError(
            new ConfirmationDialogData(
            StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237748951)), 
            StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237748913))), null, true);
    }
}
