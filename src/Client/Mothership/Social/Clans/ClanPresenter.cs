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

internal sealed class ClanPresenter : BaseClanSectionsDispatcher, IWaitForFrameworkDestruction
{
    private CreateClanDispatcher createClanDispatcher;
    private MyClanDispatcher myClanDispatcher;
    private MembersListDispatcher membersListDispatcher;
    private ClanRequestsDispatcher privateClanRequestsDispatcher;
    private ClanViewState launchDeserializedData;
    private bool hasClan;
    private ClanMember[] memberInfoArray;
    private Provider clanServiceLayerScope;
    private BubbleSignal<PopupSignalType> viewClanRequests;
    private bool pendingClanInvite;
    private string viewedClanTag = string.Empty;
    private ClanRole myRole = ClanRole.Leader;
    private ClanViewMode viewMode = ClanViewMode.NoClan;
    private StringDataContainer inviteNotificationContainer = new StringDataContainer(string.Empty);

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
    internal ICommandBuilder TaskBuilder { private get; set; }
    [Inject]
    internal ServiceContainer TaskRunnerProvider { private get; set; }
    [Inject]
    internal IAvatarLoader ClanEventsHub { private get; set; }
    [Inject]
    internal SocialScreenManager SocialScreens { private get; set; }

    public override ClanSectionType GetClanSectionType()
    {
        return ClanSectionType.YourClan;
    }

    public ClanViewMode GetViewMode()
    {
        return viewMode;
    }    

    public void OnFrameworkDestroyed()
    {
        clanServiceLayerScope.Dispose();
    }

    public override void SaveState()
    {
        launchDeserializedData = new ClanViewState(viewedClanTag, hasClan, viewMode);
    }

    public override void RestoreState()
    {
        if (launchDeserializedData == null) return;

        viewedClanTag = launchDeserializedData.Name;
        hasClan = launchDeserializedData.HasClan;
        viewMode = launchDeserializedData.ViewMode;    

        SetViewAndRequestData(false);
        launchDeserializedData = null;
    }

    public override void HandleSocialMessage(SocialMessage evt)
    {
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
            SetViewAndRequestData(true);
        }
        else if (evt.messageDispatched == SocialMessageType.Refresh)
        {
            SetViewAndRequestData(false);
        }
        else if (evt.messageDispatched == SocialMessageType.ActivateYourClanTab || evt.messageDispatched == SocialMessageType.None)
        {
            SocialScreens.OnClanTabActivated();

            DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClansScreenManager", "ClanHubManager"));
            DispatchGenericMessage(new GenericComponentMessage(MessageType.RefreshData, "ClansScreenManager", string.Empty));
        }
        else if (evt.messageDispatched == SocialMessageType.CloseSocialScreens || evt.messageDispatched == SocialMessageType.MaximizeFriendScreen)
        {
            SocialScreens.OnClanTabClosed();

            DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "ClanHubManager"));
        }
    }

    public override void HandleGenericMessage(GenericComponentMessage a)
    {
        if (a.Message == MessageType.ButtonClicked)
        {
            if (a.Originator == "CreateClanButton")
                ShowLeaveClanPopup();
            else if (a.Originator == "ButtonSendRequest")
                RequestClanDetails();
            else if (a.Originator == "ButtonCreateClan")
                ShowClanList();
            else if (a.Originator == "ConfirmLeaveClanButton")
                ConfirmLeaveClanButtonClicked();
            else if (a.Originator == "CancelLeaveClanButton")
                CancelLeaveClanButtonClicked();
        }
        else if (a.Message == MessageType.FinishedLoading)
        {
            if (a.Originator == "YourClanOuterController" || a.Target == "ClanScreenTabs2017_You Clan")
            {
                SetViewAndRequestData(false);
            }
        }
        else if (a.Message == MessageType.ButtonWithinListClicked)
        {
            GenericListComponent.ClickWithinListValue data = a.Data.UnpackData<GenericListComponent.ClickWithinListValue>();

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

    public override void HandleMessage(object a)
    {
        if (a is SocialReceivedPartyInviteMessage)
        {
            SocialReceivedPartyInviteMessage messageData = a as SocialReceivedPartyInviteMessage;
            if (pendingClanInvite != messageData.pendingInvite)
            {
                pendingClanInvite = messageData.pendingInvite;
                if (membersListDispatcher.GetFriendListData() != null)
                {
                    UpdatePartyInviteButtons(membersListDispatcher.GetFriendListData());
                    DispatchGenericMessage(new GenericComponentMessage(MessageType.UpdateView, "ClansScreenManager", string.Empty));
                }
            }
        }
    }

    public void RequestClanDetails()
    {
        LoadingOverlay.Show("Loading");

        IAcceptClanInviteRequest acceptInviteRequest = ServiceRequestFactory.Create<IAcceptClanInviteRequest>();
        acceptInviteRequest.Inject(viewedClanTag);
        acceptInviteRequest.SetAnswer(new ServiceAnswer<ClanDataSnapshot>(OnInviteClanSuccess, OnAcceptInviteError)).Execute();
    }

    public void OpenClanByName(string clanName)
    {
        SocialBus.Publish(new SocialMessage(SocialMessageType.SingleTabOnTopBackClicked, string.Empty, new TabBackData(false, false)));
        SocialBus.Broadcast<InvitationsLoaded>(new InvitationsLoaded(null));
        launchDeserializedData = null;
        hasClan = true;
        viewedClanTag = clanName;
        viewMode = ClanViewMode.YourClan;
        SocialBus.Publish(new SocialMessage(SocialMessageType.ChangeTabTypeAndSelect, string.Empty, new ChangeTabTypeData(0, ClanSectionType.YourClan)));
        SocialBus.Publish(new SocialMessage(SocialMessageType.ConfigureYourClanData, string.Empty, null));
        ParentView.BubbleMessageUp(new SocialMessage(SocialMessageType.ClanJoined, string.Empty, null));
        TaskBuilder.Build<OpenClanCommand>().Inject(clanName).Execute();
    }

    public void ShowClanList()
    {
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClanLeaveConfirmationScreenManager", "YourClanOuterController"));
    }

    public override void Initialize()
    {
        clanServiceLayerScope = TaskRunnerProvider.CreateProvider();
        createClanDispatcher = new CreateClanDispatcher(ServiceRequestFactory, clanServiceLayerScope);
        myClanDispatcher = new MyClanDispatcher(ServiceRequestFactory, clanServiceLayerScope, ClanEventsHub);
        membersListDispatcher = new MembersListDispatcher(ServiceRequestFactory, clanServiceLayerScope);
        privateClanRequestsDispatcher = new ClanRequestsDispatcher(ServiceRequestFactory, clanServiceLayerScope);
        viewMode = ClanViewMode.NoClan;

        SocialScreens.RegisterDispatchers(new List<BaseSocialViewDispatcher> { membersListDispatcher });

        SetDispatchersView();
    }

    public override void OnClanViewReady(ClanSectionViewBase dispatcherView)
    {
        YourClanView yourClanView = dispatcherView as YourClanView;
        viewClanRequests = new BubbleSignal<PopupSignalType>(dispatcherView.transform);
        ClanViewBinder.Bind(yourClanView, createClanDispatcher, myClanDispatcher, membersListDispatcher, privateClanRequestsDispatcher);

        SubscribeToClanEvents();
        AddSignalListeners();
        LoadData();
        SetViewAndRequestData(true);
    }

    private void AddSignalListeners()
    {
        privateClanRequestsDispatcher.AddRefreshListener(RefreshClansScreen);
        createClanDispatcher.onDataChanged += RefreshClansScreen;
        myClanDispatcher.AddRefreshListener(RefreshClansScreen);
    }

    private void RefreshClansScreen()
    {
        DispatchGenericMessage(new GenericComponentMessage(MessageType.RefreshData, "ClansScreenManager", string.Empty));
    }    

    private void SubscribeToClanEvents()
    {
        clanServiceLayerScope.Subscribe<ClanMembersUpdatedEvent, ClanMember[], PlayerFilterCriteria>(OnClanMembersUpdated, null);
        clanServiceLayerScope.Subscribe<ClanLeftEvent>(OnClanLeft, null);
        clanServiceLayerScope.Subscribe<ClanInviteReceivedEvent, ClanInviteData>(OnClanInviteReceived, null);
        clanServiceLayerScope.Subscribe<FriendListUpdatedEvent, FriendListResponse>(OnFriendListUpdated, null);
        clanServiceLayerScope.Subscribe<ClanMemberLeftEvent, ClanMember[], ClanMember>(OnMemberLeft, null);
        clanServiceLayerScope.Subscribe<ClanMemberJoinedEvent, ClanMember[], ClanMember>((ClanMember[] members, ClanMember joinedMember) =>
        {
            Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.StringEvents[131], Fabric.EventAction.PlaySound, null, ((UnityEngine.Component)ParentView).gameObject);
            OnClanMembersUpdated(members, null);
        }, null);
    }

    private void OnMemberLeft(ClanMember[] members, ClanMember leftMember)
    {
        OnClanMembersUpdated(members, null);
    }

    private void ViewMemberClicked(string clickedMemberName)
    {
        viewClanRequests.TargetedDispatch<FriendSelectedEvent>(new FriendSelectedEvent(clickedMemberName));
    }

    private void OnClanInviteReceived(ClanInviteData invite)
    {
        RefreshClanData(true);
        inviteNotificationContainer.PackData<string>(StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237733109)).Replace(StringLookup.Get(-1237733036), invite.ClanName));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, string.Empty, "jstnkotj"));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.SetData, "ClanInviteNotification", string.Empty, inviteNotificationContainer));
    }

    private void OnClanLeft()
    {
        hasClan = false;
        viewedClanTag = string.Empty;
        viewMode = ClanViewMode.NoClan;
        var data = new SocialMessage(SocialMessageType.ChangeTabTypeAndSelect, string.Empty, new ChangeTabTypeData(0, ClanSectionType.CreateClan));
        SocialMessenger.Publish(data);
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "CreateClanButton"));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "ButtonCreateClan"));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "ButtonSendRequest"));
        ParentView.BubbleMessageUp(new SocialMessage(SocialMessageType.ClanLeft, string.Empty, null));
    }

    private void OnClanMembersUpdated(ClanMember[] clanMemberInfos, PlayerFilterCriteria criteria)
    {
        bool userIsInClan = false;
        memberInfoArray = clanMemberInfos;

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

    private void SetViewAndRequestData(bool forceRefresh)
    {
        TaskRunner.Instance.Run(LoadClanDataTask(forceRefresh));
    }

    private void RefreshClanData(bool forceRefresh)
    {
        TaskRunner.Instance.Run(RefreshClanDataTask(forceRefresh));
    }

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
        SetDispatchersView();
        LoadingOverlay.Show("Loading");
        yield return LoadData();

        createClanDispatcher.SetForceRefresh(forceRefresh);
        ParallelTaskCollection tasks = new ParallelTaskCollection();
        tasks.Add(createClanDispatcher.GetLoadTask());
        tasks.Add(myClanDispatcher.GetLoadTask());
        tasks.Add(membersListDispatcher.GetLoadTask());
        tasks.Add(privateClanRequestsDispatcher.GetLoadTask());
        yield return tasks;

        LoadingOverlay.Hide();
        OnDataLoaded(membersListDispatcher.GetFriendListData());
    }

    private void SetDispatchersView()
    {
        createClanDispatcher.SetClanView(viewMode, viewedClanTag);
        myClanDispatcher.SetClanView(viewMode, viewedClanTag);
        membersListDispatcher.SetClanView(viewMode, viewedClanTag);
        privateClanRequestsDispatcher.SetClanView(viewMode, viewedClanTag);
    }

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
                    clanInfoRequest.Inject(viewedClanTag);
                    clanInfoRequest.SetAnswer(new ServiceAnswer<ClanDataSnapshot>(onReceivedClanData,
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
        return null;
    }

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

    private void onReceivedClanData(ClanDataSnapshot a)
    {
        int aValue = a.Clan.ClanSize;
        SocialServiceLayer.ClanType c = a.Clan.ClanType;
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClansScreenManager", "LeaveClanButton"));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "ButtonLeaveClan"));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "AwaitingClanVerification"));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "AwaitingClanApproval"));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClansScreenManager", "ClanJoinText"));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "CreateClanButton"));
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", "ButtonCreateClan"));
        if (c != SocialServiceLayer.ClanType.Closed)
        {
            DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClansScreenManager", "ButtonSendRequest"));
            if (hasClan || aValue >= 50)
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
        if (viewMode != ClanViewMode.YourClan)
        {
            return;
        }

        ClanRole memberRole = ClanRole.Member;
        bool isPending = false;
        bool isInParty = false;
        for (int i = 0; i < memberInfoArray.Length; i++)
        {
            if (memberInfoArray[i].Name == clickedMemberName)
            {
                memberRole = memberInfoArray[i].GetRole();
                isPending = memberInfoArray[i].GetStatus() == ClanMemberStatus.Pending;
                isInParty = memberInfoArray[i].IsInParty();
                break;
            }
        }
        MemberActions.ShowMemberActions(clickedMemberName, myRole, memberRole, isPending, isInParty);
    }

    private void ShowLeaveClanPopup()
    {
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, "ClansScreenManager", StringLookup.Get(-1237770599)));
    }

    private void ConfirmLeaveClanButtonClicked()
    {
        LoadingOverlay.Show("Loading");

        ILeaveClanRequest leaveClanRequest = ServiceRequestFactory.Create<ILeaveClanRequest>();
        leaveClanRequest.SetAnswer(new ServiceAnswer(OnLeaveClanSuccess, OnLeaveClanError)).Execute();
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", StringLookup.Get(-1237770599)));
    }

    private void CancelLeaveClanButtonClicked()
    {
        DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, "ClansScreenManager", StringLookup.Get(-1237770599)));
    }

    private void OnMyClanDataReceived(ClanDataSnapshot clanData)
    {
        if (clanData != null)
        {
            int num = clanData.MemberEntries.Length;
            memberInfoArray = new ClanMember[clanData.MemberEntries.Length];
            
            Array.Copy(clanData.MemberEntries, memberInfoArray, clanData.MemberEntries.Length);
            hasClan = true;
            myRole = ClanRole.Member;

            for (int i = 0; i < clanData.MemberEntries.Length; i = i + 1)
            {
                if (clanData.MemberEntries[i].Name == Authentication.User.Instance().Username)
                {
                    myRole = clanData.MemberEntries[i].GetRole();
                }
            }
            if (num >= 50)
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
            hasClan = false;
        }
        LoadingOverlay.Hide();
    }

    private void OnDataLoaded(FriendListResponse friendList)
    {
        if (friendList != null)
        {
            UpdatePartyInviteButtons(friendList);
        }
        DispatchGenericMessage(new GenericComponentMessage(MessageType.RefreshData, "ClansScreenManager", string.Empty));
    }

    private void OnFriendListUpdated(FriendListResponse friendList)
    {
        pendingClanInvite = false;
        membersListDispatcher.SetFriendListData(friendList);
        UpdatePartyInviteButtons(friendList);
        DispatchGenericMessage(new GenericComponentMessage(MessageType.UpdateView, "ClansScreenManager", string.Empty));
    }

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

    private void OnLeaveClanError(ServiceBehaviour a)
    {
        LoadingOverlay.Hide();

        ConfirmationDialogData dialog = new ConfirmationDialogData(a.errorTitle, a.errorBody, Localization.Get("MODALOKDIALOG_OK_BUTTON_LABEL"));
        ErrorDialogueService.ShowError(dialog, null, true);
    }

    private void OnAcceptInviteError(ServiceBehaviour a)
    {
        LoadingOverlay.Hide();
        SocialErrorCode errorCode = (SocialErrorCode)a.errorCode;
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

    private void OnInviteClanSuccess(ClanDataSnapshot a)
    {
        LoadingOverlay.Hide();
        OpenClanByName(a.Clan.ClanName);
    }

    private void OnLeaveClanSuccess()
    {
        hasClan = false;
        viewedClanTag = string.Empty;
        viewMode = ClanViewMode.NoClan;
        LoadData();
        var data = new SocialMessage(SocialMessageType.ChangeTabTypeAndSelect, string.Empty, new ChangeTabTypeData(0, ClanSectionType.CreateClan));
        SocialMessenger.Publish(data);

        ParentView.BubbleMessageUp(new SocialMessage(SocialMessageType.ClanLeft, string.Empty, null));

        TaskBuilder.Build<ResetCommand>().Execute();

        LoadingOverlay.Hide();
    }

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
