/*
 * Drives the clan season reward screen. BindView stores the view and registers a component handler
 * with the data service. RequestRewards loads rewards through that handler, and a load that
 * returns rewards dispatches a RefreshData message so the view fills itself. The confirm button
 * sends a done request for the current user; on success the close animation plays, and a routine
 * waits for it to finish before hiding the view. CreateResetRequest is a separate coroutine that
 * sends a reset request and yields until either answer arrives. The injected services must be set
 * before BindView, since SetupComponents passes them straight into the handler.
 */
using System;
using System.Collections;
using Mothership;
using Robocraft.GUI;
using Svelto.ServiceLayer;

sealed class ClanSeasonRewardComponent : Svelto.ES.Legacy.IComponent, IGuiState {

  /// <summary>
  /// Must run before RequestRewards, which calls into the handler that SetupComponents creates
  /// here.
  /// </summary>
  public void BindView(ClanSeasonRewardScreenView viewableComponent) {
    this.viewableComponent = viewableComponent;
    // Built once and reused by PopulateScreen. It is addressed to this view by name and carries no
    // payload.
    this.confirmButtonMessage = new GenericComponentMessage(
      MessageType.RefreshData,
      this.viewableComponent.VIEW_NAME,
      string.Empty);

    SetupComponents();
  }

  public void HandleMessage(GenericComponentMessage message) {
    // Only a click from the confirm button starts the request; every other message is ignored.
    if(message.Message == MessageType.ButtonClicked
      && message.Originator == ClanSeasonRewardScreenComponentNames.CONFIRM_BUTTON_NAME) {
      this.LoadingOverlay.Show("ClanSeasonRewardScreenMediator.HandleUiMessage");
      IRequestDone request = ((IServiceRequestFactory)this.RequestFactory).Create<IRequestDone>();
      request.Inject(Authentication.User.Instance().Username);
      request.SetAnswer(new ServiceAnswer<AuthResult>(result => {
        this.LoadingOverlay.Hide();
        this.viewableComponent.PlayCloseAnimation();
        // The single hideTask routine is reused, and each confirm replaces its enumerator. OnHide
        // runs only after the view reports that its current animation has finished.
        this.hideTask.SetEnumerator(WaitForHideAnimation(ConfirmSeasonRewardCallback)).Start();
        this.ScreenSync.StopShowingNotification(null);
      },
      // on failure
      sb => {
        // The overlay is hidden on failure too, so the screen is not left blocked, and the view
        // stays open behind the error dialog.
        this.LoadingOverlay.Hide();
        ConfirmationDialogData alert = new ConfirmationDialogData(sb.errorTitle, sb.errorBody, Localization.Get("Common.Okay"));
        ErrorDialogueService.ShowError(alert, null, true);
      }));
      request.Execute();
    }
  }

  void ConfirmSeasonRewardCallback() {
    OnHide();
  }

  public bool IsDataLoaded() {
    return this.animationFinished;
  }

  public bool HasRewards() {
    return this.hasBeenPopulated;
  }

  void SetupComponents() {
    this.componentHandler = new ClanSeasonRewardScreenComponentHandler(this.RequestFactory, this.AvatarLoader);
    this.DataService.AddComponentHandler(this.viewableComponent, this.componentHandler);
  }

  public void RequestRewards() {
    this.LoadingOverlay.Show("ClanSeasonRewardScreenMediator.HandleUiMessage");
    this.componentHandler.LoadRewards(OnGetServerRewardsCallback, OnRequestFailed);
  }

  void OnGetServerRewardsCallback() {
    this.LoadingOverlay.Hide();
    // Set on success and on failure alike, so IsDataLoaded reports that the load finished, not
    // that rewards exist.
    this.animationFinished = true;
    // An empty reward list leaves hasBeenPopulated false and sends nothing to the view, so
    // HasRewards stays false.
    if (this.componentHandler.GetCount() > 0) {
      this.hasBeenPopulated = true;
      PopulateScreen(this.confirmButtonMessage);
    }
  }

  void OnRequestFailed(ServiceBehaviour failure) {
    this.LoadingOverlay.Hide();
    this.animationFinished = true;
    ConfirmationDialogData alert = new ConfirmationDialogData(failure.errorTitle, failure.errorBody, Localization.Get("Common.Okay"));
    ErrorDialogueService.ShowError(alert, null, true);
  }

  void PopulateScreen(GenericComponentMessage message) {
    this.viewableComponent.DispatchGenericMessage(message);
  }

  public IEnumerator CreateResetRequest() {
    Utility.Console.Log(StringLookup.Get(-1237769528));
    IResetSeasonRewardRequest request = ((IServiceRequestFactory)this.RequestFactory).Create<IResetSeasonRewardRequest>();
    request.Inject(Authentication.User.Instance().Username);
    request.SetAnswer(new ServiceAnswer<bool>(done => {
      this.resetFinished = true;
      Utility.Console.Log(StringLookup.Get(-1237769491));
    },
    // on failure
    failure => {
      Utility.Console.Log(StringLookup.Get(-1237769673));
      this.resetFinished = true;
      ConfirmationDialogData alert = new ConfirmationDialogData(failure.errorTitle, failure.errorBody, Localization.Get("Common.Okay"));
      ErrorDialogueService.ShowError(alert, null, true);
    }));
    // Cleared before Execute so that an answer delivered during Execute still leaves the flag
    // true, and the loop below then ends at once.
    this.resetFinished = false;
    request.Execute();

    // Polled once per frame. Both the success and the failure callbacks set the flag, so the
    // coroutine ends either way.
    while(!this.resetFinished)
    {
      yield return null;
    }
  }

  [Svelto.IoC.Inject]
  internal IComponentResourceHandlerRepository DataService
  {
    private get
    {
      return this.dataServiceValue;
    }
    set
    {
      this.dataServiceValue = value;
    }
  }

  [Svelto.IoC.Inject]
  internal BusyService LoadingOverlay
  {
    private get
    {
      return this.loadingOverlayValue;
    }
    set
    {
      this.loadingOverlayValue = value;
    }
  }

  [Svelto.IoC.Inject]
  internal FriendRequestFactory RequestFactory
  {
    private get
    {
      return this.requestFactoryValue;
    }
    set
    {
      this.requestFactoryValue = value;
    }
  }

  [Svelto.IoC.Inject]
  internal IAvatarLoader AvatarLoader
  {
    private get
    {
      return this.avatarLoaderValue;
    }
    set
    {
      this.avatarLoaderValue = value;
    }
  }

  [Svelto.IoC.Inject]
  internal InventoryService ScreenSync
  {
    private get
    {
      return this.screenSyncValue;
    }
    set
    {
      this.screenSyncValue = value;
    }
  }

  ClanSeasonRewardScreenView viewableComponent;
  ClanSeasonRewardScreenComponentHandler componentHandler;
  GenericComponentMessage confirmButtonMessage;
  bool animationFinished;
  bool resetFinished;
  bool hasBeenPopulated;

  Svelto.Tasks.ITaskRoutine hideTask = TaskRunner.Instance.AllocateNewTaskRoutine();

  IComponentResourceHandlerRepository dataServiceValue;
  BusyService loadingOverlayValue;
  FriendRequestFactory requestFactoryValue;
  IAvatarLoader avatarLoaderValue;
  InventoryService screenSyncValue;

  public CursorMode GetCursorMode()
  {
    return CursorMode.Default;
  }

  public bool IsMenuOpen()
  {
    return false;
  }

  public bool IsPanelOpen()
  {
    return false;
  }

  public bool IsTopBarVisible()
  {
    return true;
  }

  public GuiScreens GetScreen()
  {
    return GuiScreens.ClanSeasonRewardScreen;
  }

  public ShortCutMode GetShortCutMode()
  {
    return ShortCutMode.NoKeyboardInputAllowed;
  }

  public TopBarStyle GetTopBarStyle()
  {
    return TopBarStyle.OffScreen;
  }

  public void SetInputBlocked(bool modalInUse)
  {
  }

  /// <summary>
  /// Hides the view and returns true. The confirm path also reaches this through
  /// ConfirmSeasonRewardCallback once the close animation is done.
  /// </summary>
  public bool OnHide()
  {
    this.viewableComponent.Hide();
    return true;
  }

  public bool IsActive()
  {
    return this.viewableComponent.IsActive();
  }

  public ScreenResult OnShow()
  {
    this.viewableComponent.Show();
    this.viewableComponent.PlayOpenAnimation();
    return ScreenResult.None;
  }

  /// <summary>
  /// Yields once per frame until the view reports that its animation is done, then invokes the
  /// callback.
  /// </summary>
  IEnumerator WaitForHideAnimation(Action callback)
  {
    while(!this.viewableComponent.CurrentAnimationFinished())
    {
      yield return null;
    }
    callback();
  }
}
