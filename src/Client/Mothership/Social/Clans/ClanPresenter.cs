/*
 * Drives the player's own-clan section of the social screen. It reacts to social bus messages, UI
 * button and list messages, and clan service events, and it keeps the current view mode, viewed
 * clan tag and membership flag in sync. From that state it sends show, hide, enable and disable
 * messages to named widgets. Initialize must run before OnClanViewReady, because it creates the
 * provider scope and the four section dispatchers that the view binding, event subscriptions and
 * load tasks all use. Loading runs as TaskRunner coroutines: the view-specific request is awaited
 * first, then the dispatchers load in parallel, and finally the party invite buttons and the
 * screen are refreshed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mothership;
using Mothership.GUI.Social;
using Robocraft.GUI;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.SignalChain;
using Svelto.Tasks;

/// <summary>
/// Implements IWaitForFrameworkDestruction so that OnFrameworkDestroyed is called when the
/// framework is torn down, which releases the provider scope created in Initialize.
/// </summary>
internal sealed class ClanPresenter : BaseClanSectionsDispatcher, IWaitForFrameworkDestruction
{
    /// <summary>
    /// The four section dispatchers are null until Initialize creates them, and all of them share
    /// clanServiceLayerScope.
    /// </summary>
    private CreateClanDispatcher createClanDispatcher;
    private MyClanDispatcher myClanDispatcher;
    private MembersListDispatcher membersListDispatcher;
    private ClanRequestsDispatcher clanRequestsDispatcher;
    /// <summary>
    /// Holds the snapshot taken by SaveState. RestoreState uses it once and then clears it, and
    /// OpenClanByName also clears it so that an older snapshot cannot override a newly opened clan.
    /// </summary>
    private ClanViewState savedViewState;
    /// <summary>
    /// Records whether the local player belongs to a clan. OnClanInfoReceived reads it to block
    /// join requests to another clan while the player already has one.
    /// </summary>
    private bool hasClan;
    /// <summary>
    /// Holds the latest member list from a membership event or from the my-clan data. It is null
    /// until one of those arrives, and ShowMemberActions reads it without a null check.
    /// </summary>
    private ClanMember[] clanMembers;
    private Provider clanServiceLayerScope;
    /// <summary>
    /// Created in OnClanViewReady from the view's transform. ViewMemberClicked cannot be used
    /// before that.
    /// </summary>
    private BubbleSignal<PopupSignalType> playerCardSignal;
    /// <summary>
    /// Mirrors the pending-invite flag from party invite messages and is reset on each friend list
    /// update. While it is true, every member's party invite button stays disabled.
    /// </summary>
    private bool pendingClanInvite;
    /// <summary>
    /// An empty tag means the player's own clan. A non-empty tag names another clan being viewed.
    /// </summary>
    private string viewedClanTag = string.Empty;
    private ClanRole myRole = ClanRole.Leader;
    private ClanViewMode viewMode = ClanViewMode.NoClan;
    /// <summary>
    /// One container is reused for both the invite-received text and the accept-invite error texts.
    /// Each use repacks it before sending SetData.
    /// </summary>
    private StringDataContainer inviteNotificationContainer = new StringDataContainer(string.Empty);

    /// <summary>
    /// The dependencies below are filled through the public setters by the Svelto IoC container.
    /// Only this class can read them.
    /// </summary>
    [Inject]
    internal FriendRequestFactory ServiceRequestFactory { private get; set; }
    [Inject]
    internal BusyService LoadingOverlay { private get; set; }
    [Inject]
    internal ClanViewBinderService ClanViewBinder { private get; set; }
    [Inject]
    internal MessageBus SocialMessenger { private get; set; }
    [Inject]
    internal ClanPopupController MemberActions { private get; set; }
    [Inject]
    internal ICommandBuilder CommandBuilder { private get; set; }
    [Inject]
    internal ServiceContainer ServiceContainer { private get; set; }
    [Inject]
    internal IAvatarLoader AvatarLoader { private get; set; }
    [Inject]
    internal SocialScreenManager SocialScreens { private get; set; }

    /// <summary>
    /// Tells the section dispatching code that this presenter serves the YourClan section.
    /// </summary>
    public override ClanSectionType GetClanSectionType()
    {
        return ClanSectionType.YourClan;
    }

    public ClanViewMode GetViewMode()
    {
        return viewMode;
    }    

    /// <summary>
    /// Requires Initialize to have run, because the scope is created there.
    /// </summary>
    public void OnFrameworkDestroyed()
    {
        clanServiceLayerScope.Dispose();
    }

    /// <summary>
    /// Captures only the tag, the membership flag and the mode. The dispatchers' own data is
    /// reloaded on restore, not saved here.
    /// </summary>
    public override void SaveState()
    {
        savedViewState = new ClanViewState(viewedClanTag, hasClan, viewMode);
    }

    public override void RestoreState()
    {
        // Without a prior SaveState, or after the snapshot has already been used, the call does
        // nothing.
        if (savedViewState == null) return;

        viewedClanTag = savedViewState.Name;
        hasClan = savedViewState.HasClan;
        viewMode = savedViewState.ViewMode;    

        // Reloads without forcing a refresh, because the restored state is assumed to match what
        // the dispatchers already hold.
        SetViewAndRequestData(false);
        savedViewState = null;
    }

    public override void HandleSocialMessage(SocialMessage evt)
    {
        // The message's extraDetails field carries the clan tag. For example, "ABC" switches to
        // AnotherClan viewing ABC, and an empty string switches to the player's own clan.
        if (evt.messageDispatched == SocialMessageType.ConfigureYourClanData)
        {
            viewedClanTag = evt.extraDetails;
            if (string.Empty == evt.extraDetails)
            {
                viewMode = ClanViewMode.YourClan;
            }
            else
            {
                viewMode = ClanViewMode.AnotherClan;
            }
            // Forces a refresh because the clan being shown may have changed.
            SetViewAndRequestData(true);
        }
        else if (evt.messageDispatched == SocialMessageType.Refresh)
        {
            SetViewAndRequestData(false);
        }
        else if (evt.messageDispatched == SocialMessageType.ActivateYourClanTab || evt.messageDispatched == SocialMessageType.None)
        {
            // ActivateYourClanTab and None are both treated as opening the tab: the screen manager
            // is notified, and the hub is shown and refreshed.
            SocialScreens.OnClanTabActivated();

            DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClansScreenManager", "ClanHubManager"));
            DispatchGenericMessage(new GenericComponentMessage(MessageType.RefreshData, "ClansScreenManager", string.Empty));
        }
        else if (evt.messageDispatched == SocialMessageType.CloseSocialScreens || evt.messageDispatched == SocialMessageType.MaximizeFriendScreen)
        {
            // Closing the social screens and maximizing the friend screen both hide the clan hub.
            SocialScreens.OnClanTabClosed();

            DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "ClanHubManager"));
        }
    }

    public override void HandleGenericMessage(GenericComponentMessage message)
    {
        if (message.Message == MessageType.ButtonClicked)
        {
            // Each button is identified only by its originator name. CreateClanButton opens the
            // leave popup, ButtonSendRequest sends a join request, and ButtonCreateClan shows the
            // leave confirmation screen.
            if (message.Originator == "CreateClanButton")
                ShowLeaveClanPopup();
            else if (message.Originator == "ButtonSendRequest")
                RequestToJoinClan();
            else if (message.Originator == "ButtonCreateClan")
                ShowLeaveConfirmationScreen();
            else if (message.Originator == "ConfirmLeaveClanButton")
                ConfirmLeaveClanButtonClicked();
            else if (message.Originator == "CancelLeaveClanButton")
                CancelLeaveClanButtonClicked();
        }
        else if (message.Message == MessageType.FinishedLoading)
        {
            // A finished load from either the outer controller or the clan tab triggers an
            // unforced reload.
            if (message.Originator == "YourClanOuterController" || message.Target == "ClanScreenTabs2017_You Clan")
            {
                SetViewAndRequestData(false);
            }
        }
        else if (message.Message == MessageType.ButtonWithinListClicked)
        {
            // List clicks carry a key and the member's name. Any key other than ViewMemberClicked
            // opens the member action popup.
            GenericListComponent.ClickWithinListValue data = message.Data.UnpackData<GenericListComponent.ClickWithinListValue>();

            if (data.key == "ViewMemberClicked")
            {
                ViewMemberClicked(data.stringData);
            }
            else
            {
                ShowMemberActions(data.stringData);
            }
        }
    }

    public override void HandleMessage(object message)
    {
        // Only party invite messages are handled here. Every other message type is ignored.
        if (message is SocialReceivedPartyInviteMessage)
        {
            SocialReceivedPartyInviteMessage messageData = message as SocialReceivedPartyInviteMessage;
            // Acts only when the flag actually changes, so repeated identical messages cause no UI
            // updates.
            if (pendingClanInvite != messageData.pendingInvite)
            {
                pendingClanInvite = messageData.pendingInvite;
                // UpdatePartyInviteButtons needs a non-null friend list, so nothing is refreshed
                // until the members dispatcher has one.
                if (membersListDispatcher.GetFriendListData() != null)
                {
                    UpdatePartyInviteButtons(membersListDispatcher.GetFriendListData());
                    DispatchGenericMessage(new GenericComponentMessage(MessageType.UpdateView, "ClansScreenManager", string.Empty));
                }
            }
        }
    }

    /// <summary>
    /// Joining the viewed clan is done through the accept-invite request, using the tag in
    /// viewedClanTag. Both the success and error callbacks hide the overlay shown here.
    /// </summary>
    public void RequestToJoinClan()
    {
        LoadingOverlay.Show("Loading");

        IAcceptClanInviteRequest acceptInviteRequest = ServiceRequestFactory.Create<IAcceptClanInviteRequest>();
        acceptInviteRequest.Inject(viewedClanTag);
        acceptInviteRequest.SetAnswer(new ServiceAnswer<ClanDataSnapshot>(OnAcceptInviteSuccess, OnAcceptInviteError)).Execute();
    }

    /// <summary>
    /// The order of steps matters here. The method first leaves any single-tab view, then
    /// broadcasts an empty invitation list, resets local state to the own-clan view, selects the
    /// YourClan tab and asks for the clan data to be configured. Only after that does it tell the
    /// parent that a clan was joined and run OpenClanCommand.
    /// </summary>
    public void OpenClanByName(string clanName)
    {
        SocialBus.Publish(new SocialMessage(SocialMessageType.SingleTabOnTopBackClicked, string.Empty, new TabBackData(false, false)));
        SocialBus.Broadcast<InvitationsLoaded>(new InvitationsLoaded(null));
        // Drops any saved snapshot so that a later RestoreState cannot switch back to a previous
        // clan or to the no-clan view.
        savedViewState = null;
        hasClan = true;
        viewedClanTag = clanName;
        viewMode = ClanViewMode.YourClan;
        SocialBus.Publish(new SocialMessage(SocialMessageType.ChangeTabTypeAndSelect, string.Empty, new ChangeTabTypeData(0, ClanSectionType.YourClan)));
        // The empty extraDetails here means that, when HandleSocialMessage handles this message,
        // it selects YourClan mode with a forced refresh.
        SocialBus.Publish(new SocialMessage(SocialMessageType.ConfigureYourClanData, string.Empty, null));
        ParentView.BubbleMessageUp(new SocialMessage(SocialMessageType.ClanJoined, string.Empty, null));
        CommandBuilder.Build<OpenClanCommand>().Inject(clanName).Execute();
    }

    public void ShowLeaveConfirmationScreen()
    {
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClanLeaveConfirmationScreenManager", "YourClanOuterController"));
    }

    /// <summary>
    /// The provider scope must exist before the dispatchers, because each of them receives it. Only
    /// the members list dispatcher is registered with the social screen manager. SetDispatchersView
    /// then pushes the initial NoClan mode and the empty tag to all four dispatchers.
    /// </summary>
    public override void Initialize()
    {
        clanServiceLayerScope = ServiceContainer.CreateProvider();
        createClanDispatcher = new CreateClanDispatcher(ServiceRequestFactory, clanServiceLayerScope);
        myClanDispatcher = new MyClanDispatcher(ServiceRequestFactory, clanServiceLayerScope, AvatarLoader);
        membersListDispatcher = new MembersListDispatcher(ServiceRequestFactory, clanServiceLayerScope);
        clanRequestsDispatcher = new ClanRequestsDispatcher(ServiceRequestFactory, clanServiceLayerScope);
        viewMode = ClanViewMode.NoClan;

        SocialScreens.RegisterDispatchers(new List<BaseSocialViewDispatcher> { membersListDispatcher });

        SetDispatchersView();
    }

    /// <summary>
    /// Call order after binding: event subscriptions, refresh listeners, the view-specific widget
    /// setup in LoadData, and a forced full load. The signal is created from the view's transform
    /// so that player card dispatches travel through the view hierarchy.
    /// </summary>
    public override void OnClanViewReady(ClanSectionViewBase dispatcherView)
    {
        YourClanView yourClanView = dispatcherView as YourClanView;
        playerCardSignal = new BubbleSignal<PopupSignalType>(dispatcherView.transform);
        ClanViewBinder.Bind(yourClanView, createClanDispatcher, myClanDispatcher, membersListDispatcher, clanRequestsDispatcher);

        SubscribeToClanEvents();
        AddSignalListeners();
        LoadData();
        SetViewAndRequestData(true);
    }

    private void AddSignalListeners()
    {
        // The requests, create and my-clan dispatchers all trigger a screen-wide RefreshData when
        // their data changes. The members list dispatcher is not hooked here.
        clanRequestsDispatcher.AddRefreshListener(RefreshClansScreen);
        createClanDispatcher.onDataChanged += RefreshClansScreen;
        myClanDispatcher.AddRefreshListener(RefreshClansScreen);
    }

    private void RefreshClansScreen()
    {
        DispatchGenericMessage(new GenericComponentMessage(MessageType.RefreshData, "ClansScreenManager", string.Empty));
    }    

    private void SubscribeToClanEvents()
    {
        // All subscriptions are made on the provider scope that OnFrameworkDestroyed disposes.
        clanServiceLayerScope.Subscribe<ClanMembersUpdatedEvent, ClanMember[], PlayerFilterCriteria>(OnClanMembersUpdated, null);
        clanServiceLayerScope.Subscribe<ClanLeftEvent>(OnClanLeft, null);
        clanServiceLayerScope.Subscribe<ClanInviteReceivedEvent, ClanInviteData>(OnClanInviteReceived, null);
        clanServiceLayerScope.Subscribe<FriendListUpdatedEvent, FriendListResponse>(OnFriendListUpdated, null);
        clanServiceLayerScope.Subscribe<ClanMemberLeftEvent, ClanMember[], ClanMember>(OnMemberLeft, null);
        // A joined member plays a sound on the parent view's game object and is then handled like
        // a full member list update.
        clanServiceLayerScope.Subscribe<ClanMemberJoinedEvent, ClanMember[], ClanMember>((ClanMember[] members, ClanMember joinedMember) =>
        {
            Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.StringEvents[131], Fabric.EventAction.PlaySound, null, ParentView.gameObject);
            OnClanMembersUpdated(members, null);
        }, null);
    }

    /// <summary>
    /// The member who left is not used. Only the updated list matters, which is rechecked for the
    /// local player.
    /// </summary>
    private void OnMemberLeft(ClanMember[] members, ClanMember leftMember)
    {
        OnClanMembersUpdated(members, null);
    }

    /// <summary>
    /// Sends a targeted FriendSelectedEvent carrying the member name through the player card signal
    /// set up in OnClanViewReady.
    /// </summary>
    private void ViewMemberClicked(string clickedMemberName)
    {
        playerCardSignal.TargetedDispatch<FriendSelectedEvent>(new FriendSelectedEvent(clickedMemberName));
    }

    private void OnClanInviteReceived(ClanInviteData invite)
    {
        // Forces a reload of only the create and my-clan dispatchers, so the new invite shows
        // without reloading the members or requests.
        RefreshClanData(true);
        // Looks up a localized template and replaces a placeholder token in it with the inviting
        // clan's name. The notification element is then shown and given the text.
        inviteNotificationContainer.PackData<string>(StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237733109)).Replace(StringLookup.Get(-1237733036), invite.ClanName));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, string.Empty, "jstnkotj"));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.SetData, "ClanInviteNotification", string.Empty, inviteNotificationContainer));
    }

    /// <summary>
    /// Resets to the no-clan state, switches the tab to CreateClan, hides the three clan action
    /// buttons and tells the parent view that the clan was left. No data is reloaded here.
    /// </summary>
    private void OnClanLeft()
    {
        hasClan = false;
        viewedClanTag = string.Empty;
        viewMode = ClanViewMode.NoClan;
        SocialMessenger.Publish(new SocialMessage(SocialMessageType.ChangeTabTypeAndSelect, string.Empty, new ChangeTabTypeData(0, ClanSectionType.CreateClan)));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "CreateClanButton"));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "ButtonCreateClan"));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "ButtonSendRequest"));
        ParentView.BubbleMessageUp(new SocialMessage(SocialMessageType.ClanLeft, string.Empty, null));
    }

    /// <summary>
    /// Scans the whole list without stopping early. If the local username appears, myRole is taken
    /// from that entry and the permission widgets are updated. If it is absent, which includes an
    /// empty array, the player is treated as having left.
    /// </summary>
    private void OnClanMembersUpdated(ClanMember[] clanMemberInfos, PlayerFilterCriteria criteria)
    {
        bool userIsInClan = false;
        clanMembers = clanMemberInfos;

        foreach (var member in clanMemberInfos)
        {
            if (member.Name.Equals(Authentication.User.Instance().Username))
            {
                userIsInClan = true;
                myRole = member.GetRole();
                SetMemberPermissions();
            }
        }

        if(!userIsInClan)
        {
            hasClan = false;
            OnClanLeft();
        }
    }

    /// <summary>
    /// Starts the full load coroutine and returns at once. The work continues on TaskRunner.
    /// </summary>
    private void SetViewAndRequestData(bool forceRefresh)
    {
        TaskRunner.Instance.Run(LoadClanDataTask(forceRefresh));
    }

    private void RefreshClanData(bool forceRefresh)
    {
        TaskRunner.Instance.Run(RefreshClanDataTask(forceRefresh));
    }

    /// <summary>
    /// Refreshes only the create and my-clan dispatchers. Passing null to OnDataLoaded leaves the
    /// party invite buttons unchanged.
    /// </summary>
    private IEnumerator RefreshClanDataTask(bool forceRefresh)
    {
        LoadingOverlay.Show("Loading");
        createClanDispatcher.SetForceRefresh(forceRefresh);
        ParallelTaskCollection tasks = new ParallelTaskCollection();
        tasks.Add(createClanDispatcher.GetLoadTask());
        tasks.Add(myClanDispatcher.GetLoadTask());
        yield return tasks;

        LoadingOverlay.Hide();
        OnDataLoaded(null);
    }

    private IEnumerator LoadClanDataTask(bool forceRefresh)
    {
        // The dispatchers are pointed at the current mode and tag before anything loads, so their
        // load tasks fetch data for the right clan.
        SetDispatchersView();
        LoadingOverlay.Show("Loading");
        // Waits for the view-specific request from LoadData. In NoClan mode LoadData returns null,
        // and only the widget hiding takes place.
        yield return LoadData();

        // The force flag is applied only to the create dispatcher. The other three dispatchers
        // load with whatever settings they already have.
        createClanDispatcher.SetForceRefresh(forceRefresh);
        ParallelTaskCollection tasks = new ParallelTaskCollection();
        tasks.Add(createClanDispatcher.GetLoadTask());
        tasks.Add(myClanDispatcher.GetLoadTask());
        tasks.Add(membersListDispatcher.GetLoadTask());
        tasks.Add(clanRequestsDispatcher.GetLoadTask());
        yield return tasks;

        LoadingOverlay.Hide();
        // The members dispatcher's friend list may still be null here. OnDataLoaded handles that
        // case by skipping the invite buttons.
        OnDataLoaded(membersListDispatcher.GetFriendListData());
    }

    private void SetDispatchersView()
    {
        createClanDispatcher.SetClanView(viewMode, viewedClanTag);
        myClanDispatcher.SetClanView(viewMode, viewedClanTag);
        membersListDispatcher.SetClanView(viewMode, viewedClanTag);
        clanRequestsDispatcher.SetClanView(viewMode, viewedClanTag);
    }

    /// <summary>
    /// Sets the widget visibility for the current mode and, for the two clan modes, builds a
    /// request with its answer attached and returns it without executing it. The caller decides
    /// whether to await it. The overlay shown in those modes is hidden by the success or error
    /// callback.
    /// </summary>
    private ITask LoadData()
    {
        switch (viewMode)
        {
            case ClanViewMode.NoClan:
                DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "CreateClanButton"));
                DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "ButtonCreateClan"));
                DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "ButtonSendRequest"));
                break;
            case ClanViewMode.AnotherClan:
                {
                    LoadingOverlay.Show("Loading");

                    ILoadClanInfoRequest clanInfoRequest = ServiceRequestFactory.Create<ILoadClanInfoRequest>();
                    // Only the another-clan request needs the tag. The my-clan request identifies
                    // the clan from the current user.
                    clanInfoRequest.Inject(viewedClanTag);
                    clanInfoRequest.SetAnswer(new ServiceAnswer<ClanDataSnapshot>(OnClanInfoReceived,
                        (ServiceBehaviour errorBehaviour) =>
                        {
                            ConfirmationDialogData dialog = new ConfirmationDialogData(errorBehaviour.errorTitle, errorBehaviour.errorBody, Localization.Get("MODALOKDIALOG_OK_BUTTON_LABEL"));
                            ErrorDialogueService.ShowError(dialog, null, true);
                            LoadingOverlay.Hide();
                        }));
                    return clanInfoRequest;
                }
            case ClanViewMode.YourClan:
                {
                    LoadingOverlay.Show("Loading");

                    ILoadMyClanRequest myClanRequest = ServiceRequestFactory.Create<ILoadMyClanRequest>();

                    myClanRequest.SetAnswer(new ServiceAnswer<ClanDataSnapshot>(OnMyClanDataReceived,
                        (ServiceBehaviour errorBehaviour) => 
                        {
                            ConfirmationDialogData dialog = new ConfirmationDialogData(errorBehaviour.errorTitle, errorBehaviour.errorBody, Localization.Get("MODALOKDIALOG_OK_BUTTON_LABEL"));
                            ErrorDialogueService.ShowError(dialog, null, true);
                            LoadingOverlay.Hide();
                        }));
                    
                    DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClansScreenManager", "CreateClanButton"));
                    DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClansScreenManager", "ButtonCreateClan"));
                    DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "ButtonSendRequest"));
                    return myClanRequest;
                }
        }
        // NoClan, and any mode not listed, returns null.
        return null;
    }

    /// <summary>
    /// Leaders and officers both get ButtonLeaveClan shown, LeaveClanButton hidden and
    /// ButtonCreateClan enabled. Only leaders also see the two awaiting panels and have the join
    /// text hidden. Any other role gets the reverse button setup, with ButtonCreateClan disabled.
    /// </summary>
    private void SetMemberPermissions()
    {
        if (myRole == ClanRole.Leader)
        {
            DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "LeaveClanButton"));
            DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClansScreenManager", "ButtonLeaveClan"));
            DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClansScreenManager", "AwaitingClanVerification"));
            DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClansScreenManager", "AwaitingClanApproval"));
            DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "ClanJoinText"));
            DispatchGenericMessage(new GenericComponentMessage(MessageType.Enable, "ClansScreenManager", "ButtonCreateClan"));
        }
        else
        {
            if (myRole == ClanRole.Officer)
            {
                DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "LeaveClanButton"));
                DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClansScreenManager", "ButtonLeaveClan"));
                DispatchGenericMessage(new GenericComponentMessage(MessageType.Enable, "ClansScreenManager", "ButtonCreateClan"));
            }
            else
            {
                DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClansScreenManager", "LeaveClanButton"));
                DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "ButtonLeaveClan"));
                DispatchGenericMessage(new GenericComponentMessage(MessageType.Disable, "ClansScreenManager", "ButtonCreateClan"));
            }
            DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "AwaitingClanVerification"));
            DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "AwaitingClanApproval"));
            DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClansScreenManager", "ClanJoinText"));
        }
    }

    /// <summary>
    /// For another clan, all own-clan controls are hidden. The join request button is hidden for
    /// closed clans. Otherwise it is shown, and it is disabled when the player already has a clan
    /// or the target has 50 or more members. For example, an open clan of 49 with hasClan false
    /// leaves it enabled, while 50 disables it.
    /// </summary>
    private void OnClanInfoReceived(ClanDataSnapshot clanData)
    {
        int clanSize = clanData.Clan.ClanSize;
        SocialServiceLayer.ClanType clanType = clanData.Clan.ClanType;
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClansScreenManager", "LeaveClanButton"));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "ButtonLeaveClan"));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "AwaitingClanVerification"));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "AwaitingClanApproval"));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClansScreenManager", "ClanJoinText"));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "CreateClanButton"));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "ButtonCreateClan"));
        if (clanType != SocialServiceLayer.ClanType.Closed)
        {
            DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClansScreenManager", "ButtonSendRequest"));
            if (hasClan || clanSize >= 50)
            {
                DispatchGenericMessage(new GenericComponentMessage(MessageType.Disable, "ClansScreenManager", "ButtonSendRequest"));
            }
            else
            {
                DispatchGenericMessage(new GenericComponentMessage(MessageType.Enable, "ClansScreenManager", "ButtonSendRequest"));
            }
        }
        else
        {
            DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "ButtonSendRequest"));
        }
        LoadingOverlay.Hide();
    }

    private void ShowMemberActions(string clickedMemberName)
    {
        // Member actions are offered only for the player's own clan.
        if (viewMode != ClanViewMode.YourClan)
        {
            return;
        }

        // If the clicked name is not in clanMembers, the popup is opened with Member role, not
        // pending and not in a party.
        ClanRole memberRole = ClanRole.Member;
        bool isPending = false;
        bool isInParty = false;
        for (int i = 0; i < clanMembers.Length; i++)
        {
            if (clanMembers[i].Name == clickedMemberName)
            {
                memberRole = clanMembers[i].GetRole();
                isPending = clanMembers[i].GetStatus() == ClanMemberStatus.Pending;
                isInParty = clanMembers[i].IsInParty();
                break;
            }
        }
        MemberActions.ShowMemberActions(clickedMemberName, myRole, memberRole, isPending, isInParty);
    }

    private void ShowLeaveClanPopup()
    {
        // The leave popup's widget name comes from a string lookup. The same name is used by the
        // confirm and cancel handlers to hide the popup.
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClansScreenManager", StringLookup.Get(-1237770599)));
    }

    private void ConfirmLeaveClanButtonClicked()
    {
        LoadingOverlay.Show("Loading");

        ILeaveClanRequest leaveClanRequest = ServiceRequestFactory.Create<ILeaveClanRequest>();
        leaveClanRequest.SetAnswer(new ServiceAnswer(OnLeaveClanSuccess, OnLeaveClanError)).Execute();
        // The popup is hidden right after the request is sent, without waiting for the server's
        // answer.
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", StringLookup.Get(-1237770599)));
    }

    private void CancelLeaveClanButtonClicked()
    {
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", StringLookup.Get(-1237770599)));
    }

    /// <summary>
    /// Copies the member entries into a separate array so that clanMembers no longer shares the
    /// snapshot's array. myRole falls back to Member when the local username is not among the
    /// entries.
    /// </summary>
    private void OnMyClanDataReceived(ClanDataSnapshot clanData)
    {
        if (clanData != null)
        {
            int memberCount = clanData.MemberEntries.Length;
            clanMembers = new ClanMember[clanData.MemberEntries.Length];
            
            Array.Copy(clanData.MemberEntries, clanMembers, clanData.MemberEntries.Length);
            hasClan = true;
            myRole = ClanRole.Member;

            for (int i = 0; i < clanData.MemberEntries.Length; i = i + 1)
            {
                if (clanData.MemberEntries[i].Name == Authentication.User.Instance().Username)
                {
                    myRole = clanData.MemberEntries[i].GetRole();
                }
            }
            // With 50 or more members ButtonCreateClan is disabled, otherwise it is enabled.
            // SetMemberPermissions runs afterwards, so its Enable or Disable for that button is
            // the last one sent.
            if (memberCount >= 50)
            {
                DispatchGenericMessage(new GenericComponentMessage(MessageType.Disable, "ClansScreenManager", "ButtonCreateClan"));
            }
            else
            {
                DispatchGenericMessage(new GenericComponentMessage(MessageType.Enable, "ClansScreenManager", "ButtonCreateClan"));
            }
            SetMemberPermissions();
        }
        else
        {
            // A null snapshot means the player has no clan. The overlay is hidden in both
            // branches.
            hasClan = false;
        }
        LoadingOverlay.Hide();
    }

    private void OnDataLoaded(FriendListResponse friendList)
    {
        // A null list, as passed by RefreshClanDataTask, skips the invite buttons but still
        // refreshes the screen.
        if (friendList != null)
        {
            UpdatePartyInviteButtons(friendList);
        }
        DispatchGenericMessage(new GenericComponentMessage(MessageType.RefreshData, "ClansScreenManager", string.Empty));
    }

    private void OnFriendListUpdated(FriendListResponse friendList)
    {
        // A fresh friend list clears the pending-invite block before the buttons are recomputed.
        pendingClanInvite = false;
        membersListDispatcher.SetFriendListData(friendList);
        UpdatePartyInviteButtons(friendList);
        DispatchGenericMessage(new GenericComponentMessage(MessageType.UpdateView, "ClansScreenManager", string.Empty));
    }

    /// <summary>
    /// Enables a member's invite button only when every condition holds: the friend list allows
    /// inviting, no invite is pending, the own clan is shown, the member is not in the party, the
    /// party does not have exactly 5, the member is accepted, is not the local user and is online.
    /// With an empty party, the IsInParty lookup is skipped.
    /// </summary>
    private void UpdatePartyInviteButtons(FriendListResponse friendList)
    {
        for (int i = 0; i < membersListDispatcher.GetItemCount(); i++)
        {
            ClanMemberItem item = membersListDispatcher.GetItem<ClanMemberItem>(i);
            bool alreadyInParty = false;
            if (friendList.GetPartySize() > 0 && !string.IsNullOrEmpty(item.Member.Name))
            {
                alreadyInParty = friendList.IsInParty(item.Member.Name);
            }
            item.SetInviteEnabled(friendList.CanInvite() && !pendingClanInvite && viewMode == ClanViewMode.YourClan && !alreadyInParty && friendList.GetPartySize() != 5 && item.Member.GetStatus() == ClanMemberStatus.Accepted && Authentication.User.Instance().Username != item.Member.Name && item.OnlineStatus);
        }
    }

    /// <summary>
    /// The overlay is hidden before the error dialog is shown, so the two never appear together.
    /// </summary>
    private void OnLeaveClanError(ServiceBehaviour behaviour)
    {
        LoadingOverlay.Hide();

        ConfirmationDialogData dialog = new ConfirmationDialogData(behaviour.errorTitle, behaviour.errorBody, Localization.Get("MODALOKDIALOG_OK_BUTTON_LABEL"));
        ErrorDialogueService.ShowError(dialog, null, true);
    }

    private void OnAcceptInviteError(ServiceBehaviour behaviour)
    {
        LoadingOverlay.Hide();
        // Four error codes map to notification texts, and two of those codes share the same text.
        // Any other code hides the overlay without showing anything.
        SocialErrorCode errorCode = (SocialErrorCode)behaviour.errorCode;
        bool showError = true;
        switch (errorCode)
        {
            case SocialErrorCode.STR_SOCIAL_REASON_CLAN_FULL:
                inviteNotificationContainer.PackData<string>(StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237749357)));
                break;
            case SocialErrorCode.STR_SOCIAL_REASON_INVITE_EXPIRED:
                inviteNotificationContainer.PackData<string>(StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237749322)));
                break;
            case SocialErrorCode.STR_SOCIAL_REASON_UNEXPECTED_ERROR:
                inviteNotificationContainer.PackData<string>(StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237768387)));
                break;
            case SocialErrorCode.STR_SOCIAL_REASON_NO_INVITE:
                inviteNotificationContainer.PackData<string>(StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237749322)));
                break;
            default:
                showError = false;
                break;
        }
        if (showError)
        {
            DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, string.Empty, "jstnkotj"));
            DispatchGenericMessage(new GenericComponentMessage(MessageType.SetData, "ClanInviteNotification", string.Empty, inviteNotificationContainer));
        }
    }

    /// <summary>
    /// A successful join opens the returned clan through the same path used for opening a clan by
    /// name.
    /// </summary>
    private void OnAcceptInviteSuccess(ClanDataSnapshot clan)
    {
        LoadingOverlay.Hide();
        OpenClanByName(clan.Clan.ClanName);
    }

    /// <summary>
    /// Unlike OnClanLeft, this also calls LoadData, which in NoClan mode only hides the clan
    /// buttons. It then runs ResetCommand, and the overlay is hidden last.
    /// </summary>
    private void OnLeaveClanSuccess()
    {
        hasClan = false;
        viewedClanTag = string.Empty;
        viewMode = ClanViewMode.NoClan;
        LoadData();
        SocialMessenger.Publish(new SocialMessage(SocialMessageType.ChangeTabTypeAndSelect, string.Empty, new ChangeTabTypeData(0, ClanSectionType.CreateClan)));

        ParentView.BubbleMessageUp(new SocialMessage(SocialMessageType.ClanLeft, string.Empty, null));

        CommandBuilder.Build<ResetCommand>().Execute();

        LoadingOverlay.Hide();
    }

    /// <summary>
    /// A plain holder for the three values that SaveState captures and RestoreState writes back.
    /// </summary>
    private sealed class ClanViewState
    {
        public string Name;
        public bool HasClan;
        public ClanViewMode ViewMode;

        public ClanViewState(string name, bool hasClan, ClanViewMode viewMode)
        {
            Name = name;
            HasClan = hasClan;
            ViewMode = viewMode;
        }
    }
}
