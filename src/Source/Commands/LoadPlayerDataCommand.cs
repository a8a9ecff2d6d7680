/*
 * When the permission check allows game modes, shows a busy overlay and loads player data
 * dependencies, stats, a value, level data, regen settings, weapon state, stasis info, inventory
 * and clan info in parallel. After all of those finish, a sync game service request runs, and on
 * completion the command builds a practice-mode custom game, hides the overlay, blocks GUI input
 * and disables keyboard shortcuts. Any failing request except the clan one hides the overlay,
 * stops the whole sequence and shows an error dialog. A clan failure is only logged and treated as
 * having no clan.
 */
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
		// When the check fails the command does nothing: no overlay, no requests.
		if (PreconditionChecker.CanEnterGameModes())
		{
			LoadingOverlay.Show(StringLookup.Get(-1237774219));

			var loadPlayerDataDependencyOp = PlayerDataRequests.Create<LoadPlayerDataDependencyOperation>();

			uint matchTime;
			TimeSync.GetMatchTime(out matchTime);

			// Only the dependency result is kept here: it is wrapped read-only and handed to a
			// caching payload command.
			loadPlayerDataDependencyOp.SetAnswer(new ServiceAnswer<Dictionary<string, PlayerDataDependency>>(dependencies =>
			{
				var dependenciesCacher = PayloadCommandFactory.Create<CachePlayerDataDependenciesCommand>();
				dependenciesCacher.Inject(new ReadOnlyDictionary<string, PlayerDataDependency>(dependencies));
				dependenciesCacher.Execute();
			}, OnLocalGameRoundSetupFailed));

			var requestPlayerStats = ServiceRequests.Create<PlayerStatsRequest>();
			// A null success handler means the result is not used in this command; only a failure
			// is acted on.
			requestPlayerStats.SetAnswer(new ServiceAnswer<PlayerStatsData>(null, OnLocalGameRoundSetupFailed));

			var requestValueStartForLocalGameRound = ServiceRequests.Create<GetValueRequest>();
			requestValueStartForLocalGameRound.SetAnswer(new ServiceAnswer<int>(null, OnLocalGameRoundSetupFailed));

			var loadLevelupDataOp = ServiceRequests.Create<GetOverclockerLevelDataRequest>();
			loadLevelupDataOp.SetAnswer(new ServiceAnswer<ReadOnlyDictionary<uint, OverclockerLevelData>>(null, OnLocalGameRoundSetupFailed));

			var requestAutoRegenSettings = ServiceRequests.Create<AutoRegenSettingsRequest>();
			requestAutoRegenSettings.SetAnswer(new ServiceAnswer<AutoRegenHealthSettingsData>(null, OnLocalGameRoundSetupFailed));

			var requestFSM = ServiceRequests.Create<GetFSMWeaponStateRequest>();
			requestFSM.SetAnswer(new ServiceAnswer<WeaponStateData>(null, OnLocalGameRoundSetupFailed));

			var requestStasisLevelTime = ServiceRequests.Create<GetGravityStasisInfoRequest>();
			requestStasisLevelTime.SetAnswer(new ServiceAnswer<List<int>>(null, OnLocalGameRoundSetupFailed));

			var requestInventory = ServiceRequests.Create<IInventoryRequest>();
			requestInventory.SetAnswer(new ServiceAnswer<InventoryData>(null, OnLocalGameRoundSetupFailed));

			var getClanInfo = ClanRequests.Create<IClanInfoRequest>();
			// Unlike the other requests, a clan error does not abort setup; it logs the error code
			// and continues as if the player has no clan.
			getClanInfo.SetAnswer(new ServiceAnswer<ClanInfo>(OnClanReceived, response =>
			{
				Utility.Console.LogWarning(StringLookup.Get(-1237772396) + (SocialErrorCode)response.errorCode);
				OnClanReceived(null);
			}));

			// These nine requests run side by side; the serial collection below waits for all of
			// them.
			var dependenciesLoadParallelTask = new ParallelTaskCollection();
			dependenciesLoadParallelTask.Add(loadLevelupDataOp);
			dependenciesLoadParallelTask.Add(requestPlayerStats);
			dependenciesLoadParallelTask.Add(requestValueStartForLocalGameRound);
			dependenciesLoadParallelTask.Add(requestAutoRegenSettings);
			dependenciesLoadParallelTask.Add(requestFSM);
			dependenciesLoadParallelTask.Add(loadPlayerDataDependencyOp);
			dependenciesLoadParallelTask.Add(requestStasisLevelTime);
			dependenciesLoadParallelTask.Add(requestInventory);
			dependenciesLoadParallelTask.Add(getClanInfo);

			var requestSyncGameServiceOp = ServiceRequests.Create<SyncGameServiceRequest>();
			requestSyncGameServiceOp.SetAnswer(new ServiceAnswer<GameModeData>(OnSyncGameServiceReceived, OnLocalGameRoundSetupFailed));

			// The sync request is added second so it starts only after every parallel request has
			// finished.
			var initialRequestSequence = new SerialTaskCollection();
			initialRequestSequence.Add(dependenciesLoadParallelTask);
			initialRequestSequence.Add(requestSyncGameServiceOp);

			initialRequestSequence.onComplete += OnDownloadDataComplete;

			// Kept in a field so OnLocalGameRoundSetupFailed can stop the running sequence.
			InitialRequest = TaskRunner.Instance.AllocateNewTaskRoutine().SetEnumerator(initialRequestSequence);
			InitialRequest.Start();
		}
	}

	void OnClanReceived(ClanInfo clanInfo)
	{
		// With no clan the dictionary stays empty, but the setter still runs so the cached clan
		// data is replaced.
		var clanList = new Dictionary<string, ClanInfo>();
		if (clanInfo != null)
		{
			// Keyed by the local user's name; only the clan name is taken from the answer, the
			// other fields are fixed.
			clanList[Authentication.User.Instance().Username] = new ClanInfo(clanInfo.ClanName, string.Empty, ClanType.Closed, 1);
		}
		var socialCacher = PayloadCommandFactory.Create<SetClanPlayers>();
		socialCacher.Inject(new ReadOnlyDictionary<string, ClanInfo>(clanList));
		socialCacher.Execute();
	}

	void OnDownloadDataComplete()
	{
		CreateCustomGameplayData();

		LoadingOverlay.Hide();

		// Input is blocked and shortcuts disabled only after the custom game data has been built
		// and the overlay hidden.
		InputLock.SetBlocked(true);

        ShortcutController.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
    }

	/// <summary>
	/// Can be called by several failing requests; each one hides the overlay, stops the routine and
	/// shows a dialog.
	/// </summary>
	void OnLocalGameRoundSetupFailed(ServiceBehaviour info)
	{
		LoadingOverlay.Hide();
		InitialRequest.Stop();
		ShowSetupError(info.errorTitle, info.errorBody);
	}

	void ShowSetupError(string title, string body) {
		ErrorDialogueService.ShowError(new ConfirmationDialogData(title, body, Localization.Get(StringLookup.Get(-1237743646))), null, true);
	}

	void CreateCustomGameplayData()
	{
		// Always practice mode, with the time map resolved from the current profile config.
		var matchParameters = new MatchParameters(PlayerProfile.ResolveCurrentTimeMap(), false, GameModeType.PraticeMode);
		CommandBuilder.Build<BuildCustomGameAfterSyncGameServiceCommand>().Inject(matchParameters).Execute();
	}

	void OnSyncGameServiceReceived(GameModeData gameModeData)
	{
	}

	[Inject] public ConfigProvider              PlayerProfile       { private get; set; }
	[Inject] public ICommandBuilder             CommandBuilder      { private get; set; }
	[Inject] public IPlayerDataRequestFactory   PlayerDataRequests  { private get; set; }
	[Inject] public TimeSyncListener            TimeSync            { private get; set; }
	[Inject] public BusyService                 LoadingOverlay      { private get; set; }
	[Inject] public PermissionService           PreconditionChecker { private get; set; }
	[Inject] public IServiceRequestFactory      ServiceRequests     { private get; set; }
	[Inject] public IPayloadFactory             PayloadCommandFactory { private get; set; }
	[Inject] public IGuiScreenController        InputLock           { private get; set; }
	[Inject] public FriendRequestFactory        ClanRequests        { private get; set; }
	[Inject] public ShortCutManager             ShortcutController  { private get; set; }

	ITaskRoutine InitialRequest;
}
