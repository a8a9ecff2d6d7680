/*
 * Waits for the first frame tick after dependency injection, then passes the injected session
 * state to a one-shot callback, starts a coroutine that validates the session through a service
 * request, and finally raises the ready listeners. A failed request or a negative answer shows an
 * error dialog; confirming it shows the loading screen and builds a restart command. On framework
 * destruction the tick hook is removed and both delegates are reset to no-ops, dropping any
 * listeners registered before.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

class SessionBootstrapper : IWaitForFrameworkDestruction, IDependenciesInjectedListener, ISessionBootstrapper
{
    /// <summary>
    /// Both delegates start as empty lambdas so they can be invoked without a null check, even when
    /// nobody has subscribed.
    /// </summary>
    public SessionBootstrapper()
    {
        _onReady = () => { };
        _onStateReceived = state => { };
    }

    /// <summary>
    /// Synchronized locks on the instance, so concurrent add and remove calls cannot lose an update
    /// to the multicast delegate.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddReadyListener(Action listener)
    {
        _onReady += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveReadyListener(Action listener)
    {
        _onReady -= listener;
    }

    /// <summary>
    /// Hooks OnFrameworkReady for the next tick. It also restores all dialog shortcuts whenever the
    /// dying entity is the local player.
    /// </summary>
    void IDependenciesInjectedListener.OnDependenciesInjected()
    {
        FrameTicker.AddOnTick(OnFrameworkReady);

        EventBus.AddEntityDiedListener(entityDied =>
        {
            if (AccessChecker.IsLocalPlayer(TargetType.Player, entityDied.targetId))
                DialogService.SetShortCutMode(ShortCutMode.AllShortCuts);
        });
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        // Removing the tick hook covers destruction before OnFrameworkReady has run.
        FrameTicker.RemoveOnTick(OnFrameworkReady);

        _onStateReceived = state => { };
        _onReady = () => { };
    }

    [Inject] internal ViewModel             DialogService   { private get; set; }
    [Inject] internal WeaponService         EventBus        { private get; set; }
    [Inject] internal ColliderSource        AccessChecker   { private get; set; }
    [Inject] internal FrameTickService      FrameTicker     { private get; set; }
    [Inject] internal ICommandBuilder       ObjectBuilder   { private get; set; }

    [Inject] public IServiceRequestFactory  RequestFactory  { private get; set; }

    [Inject] internal ServerSessionInfo     GameState       { private get; set; }
    [Inject] internal InventoryModel        LoadingScreen   { private get; set; }

    public void SetStateCallback(Action<ServerSessionInfo> callback)
    {
        _onStateReceived = callback;
    }

    /// <summary>
    /// Runs once: it unregisters itself before doing anything else.
    /// </summary>
    void OnFrameworkReady()
    {
        FrameTicker.RemoveOnTick(OnFrameworkReady);

        _isReady = true;

        // Because _isReady is set just above, this branch is taken on every call.
        if (IsReady())
        {
            _onStateReceived(GameState);
            // Replaced with a no-op so the callback given earlier is invoked only this once.
            _onStateReceived = state => { };

            TaskRunner.Instance.Run(BootstrapRoutine);
        }

        // Runs whether or not the branch above was taken.
        LoadingScreen.Hide();
    }

    /// <summary>
    /// The order matters: wait first, then send the validation request, then notify ready
    /// listeners.
    /// </summary>
    IEnumerator BootstrapRoutine()
    {
        yield return CreateWaitRoutine();

        ValidateSession();

        _onReady();
    }

    /// <summary>
    /// The default waits a single frame; subclasses can override this to wait longer before
    /// validation.
    /// </summary>
    protected virtual IEnumerator CreateWaitRoutine()
    {
        yield return null;
    }

    bool IsReady()
    {
        return _isReady == true;
    }

    /// <summary>
    /// The failure handler and a false answer both show the same error dialog, and both route
    /// confirmation to OnErrorConfirmed.
    /// </summary>
    protected void ValidateSession()
    {
        var request = RequestFactory.Create<SessionValidRequest>();
        request.SetAnswer(new ServiceAnswer<bool>(OnSessionValidated, behaviour =>
        {
            ErrorDialogueService.ShowError(new ConfirmationDialogData(
                StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237801942)),
                StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237801920)),
                StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237743646)),
                OnErrorConfirmed), null, true);
        }));
        request.Execute();
    }

    void OnSessionValidated(bool isValid)
    {
        if (isValid == false)
        {
            ErrorDialogueService.ShowError(new ConfirmationDialogData(
                StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237801942)),
                StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237801920)),
                StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237743646)),
                OnErrorConfirmed), null, true);
        }
    }

    /// <summary>
    /// Shows the loading screen before the restart command runs, so the restart happens behind it.
    /// </summary>
    void OnErrorConfirmed()
    {
        LoadingScreen.Show();

        ObjectBuilder.Build<RestartSessionCommand>().Execute();
    }

    bool                      _isReady;
    Action                    _onReady;
    Action<ServerSessionInfo> _onStateReceived;
}
