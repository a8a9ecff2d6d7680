using System.Collections.Generic;
using SocialServiceLayer;
using Svelto.Command;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;

sealed class LoadPlayerDataCommand : ICommand
{
	public void Execute()
	{
		if (PreconditionChecker.aaos())
		{
			LoadingOverlay.Show(StringLookup.Get(-1237774219));

			var loadPlayerDataDependencyOp = PlayerDataRequests.Create<LoadPlayerDataDependencyOperation>();

			uint matchTime;
			UniqueIdProvider.GetMatchTime(out matchTime);

			loadPlayerDataDependencyOp.SetAnswer(new ServiceAnswer<Dictionary<string, PlayerDataDependency>>(dependencies =>
			{
				var dependenciesCacher = ViewRequestFactory.Create<CachePlayerDataDependenciesCommand>();
				dependenciesCacher.Inject(new ReadOnlyDictionary<string, PlayerDataDependency>(dependencies));
				dependenciesCacher.Execute();
			}, _localGameRoundSetupFailed));

			var requestPlayerStats = ServiceRequests.Create<PlayerStatsRequest>();
			requestPlayerStats.SetAnswer(new ServiceAnswer<PlayerStatsData>(null, _localGameRoundSetupFailed));

			var requestValueStartForLocalGameRound = ServiceRequests.Create<GetValueRequest>();
			requestValueStartForLocalGameRound.SetAnswer(new ServiceAnswer<int>(null, _localGameRoundSetupFailed));

			var loadLevelupDataOp = ServiceRequests.Create<GetOverclockerLevelDataRequest>();
			loadLevelupDataOp.SetAnswer(new ServiceAnswer<ReadOnlyDictionary<uint, OverclockerLevelData>>(null, _localGameRoundSetupFailed));

			var requestAutomaticRegenHealt = ServiceRequests.Create<AutoRegenSettingsRequest>();
			requestAutomaticRegenHealt.SetAnswer(new ServiceAnswer<AutoRegenHealthSettingsData>(null, _localGameRoundSetupFailed));

			var requestFSM = ServiceRequests.Create<GetFSMWeaponStateRequest>();
			requestFSM.SetAnswer(new ServiceAnswer<WeaponStateData>(null, _localGameRoundSetupFailed));

			var requestStasisLevelTime = ServiceRequests.Create<GetGravityStasisInfoRequest>();
			requestStasisLevelTime.SetAnswer(new ServiceAnswer<List<int>>(null, _localGameRoundSetupFailed));

			var requestInventory = ServiceRequests.Create<IInventoryRequest>();
			requestInventory.SetAnswer(new ServiceAnswer<InventoryData>(null, _localGameRoundSetupFailed));

			var getClanInfo = ClanRequests.Create<IClanInfoRequest>();
			getClanInfo.SetAnswer(new ServiceAnswer<ClanInfo>(OnClanReceived, response =>
			{
				Utility.Console.LogWarning(StringLookup.Get(-1237772396) + (SocialErrorCode)response.errorCode);
				OnClanReceived(null);
			}));

			var dependenciesLoadParallelTask = new ParallelTaskCollection();
			dependenciesLoadParallelTask.Add(loadLevelupDataOp);
			dependenciesLoadParallelTask.Add(requestPlayerStats);
			dependenciesLoadParallelTask.Add(requestValueStartForLocalGameRound);
			dependenciesLoadParallelTask.Add(requestAutomaticRegenHealt);
			dependenciesLoadParallelTask.Add(requestFSM);
			dependenciesLoadParallelTask.Add(loadPlayerDataDependencyOp);
			dependenciesLoadParallelTask.Add(requestStasisLevelTime);
			dependenciesLoadParallelTask.Add(requestInventory);
			dependenciesLoadParallelTask.Add(getClanInfo);

			var requestSyncGameServiceOp = ServiceRequests.Create<SyncGameServiceRequest>();
			requestSyncGameServiceOp.SetAnswer(new ServiceAnswer<GameModeData>(OnSyncGameServiceReceived, _localGameRoundSetupFailed));

			var initialRequestSequence = new SerialTaskCollection();
			initialRequestSequence.Add(dependenciesLoadParallelTask);
			initialRequestSequence.Add(requestSyncGameServiceOp);

			initialRequestSequence.onComplete += OnDownloadDataComplete;

			InitialRequest = TaskRunner.Instance.AllocateNewTaskRoutine().SetEnumerator(initialRequestSequence);
			InitialRequest.Start();
		}
	}

	void OnClanReceived(ClanInfo clanInfo)
	{
		var clanList = new Dictionary<string, ClanInfo>();
		if (clanInfo != null)
		{
			clanList[Authentication.User.Instance().Username] = new ClanInfo(clanInfo.ClanName, string.Empty, ClanType.Closed, 1);
		}
		var socialCacher = ViewRequestFactory.Create<SetClanPlayers>();
		socialCacher.Inject(new ReadOnlyDictionary<string, ClanInfo>(clanList));
		socialCacher.Execute();
	}

	void OnDownloadDataComplete()
	{
		CreateCustomGameplayData();

		LoadingOverlay.Hide();

		InputLock.SetBlocked(true);

        ShortcutController.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
    }

	void _localGameRoundSetupFailed(ServiceBehaviour info)
	{
		LoadingOverlay.Hide();
		InitialRequest.Stop();
		ServerMessageWithCustomButton(info.errorTitle, info.errorBody);
	}

	void ServerMessageWithCustomButton(string title, string body) {
		var messageProvider = new ConfirmationDialogData(title, body, Localization.Get(StringLookup.Get(-1237743646)));

		ErrorDialogueService.ShowError(messageProvider, null, true);
	}

	void CreateCustomGameplayData()
	{
		var localCustomGameComponentInitializer = new MatchParameters(PlayerProfile.ResolveCurrentTimeMap(), false, GameModeType.PraticeMode);
		CommandBuilder.Build<BuildCustomGameAfterSyncGameServiceCommand>().Inject(localCustomGameComponentInitializer).Execute();
	}

	void OnSyncGameServiceReceived(GameModeData gameModeData)
	{
	}

	[Inject] public ConfigProvider              PlayerProfile       { private get; set; }
	[Inject] public ICommandBuilder             CommandBuilder      { private get; set; }
	[Inject] public IPlayerDataRequestFactory   PlayerDataRequests  { private get; set; }
	[Inject] public TimeSyncListener            UniqueIdProvider    { private get; set; }
	[Inject] public BusyService                 LoadingOverlay      { private get; set; }
	[Inject] public PermissionService           PreconditionChecker { private get; set; }
	[Inject] public IServiceRequestFactory      ServiceRequests     { private get; set; }
	[Inject] public IPayloadFactory             ViewRequestFactory  { private get; set; }
	[Inject] public IGuiScreenController        InputLock           { private get; set; }
	[Inject] public FriendRequestFactory        ClanRequests        { private get; set; }
	[Inject] public ShortCutManager             ShortcutController  { private get; set; }

	ITaskRoutine InitialRequest;
}
