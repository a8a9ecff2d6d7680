/*
 * Runs the startup sequence once the dependency framework has injected its services.
 * OnFrameworkInitialized starts StartupRoutine as a coroutine on the task runner. The routine
 * loads the world and HUD, optionally runs the login request, and waits for every service in
 * AreServicesReady and for saving to finish. It then plays the reward screens in RewardsRoutine
 * before enabling shortcuts and showing the start screen. IsLoading is the handshake between the
 * routine and the login callbacks, and _waitForConnection, set by the garage path, skips the
 * multiplayer sync.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Svelto.Context;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;
using Utility;

class GameBootstrap:IWaitForFrameworkInitialization
{
	/// <summary>
	/// Holds the login tasks so the routine can yield on them until they finish.
	/// </summary>
	protected SerialTaskCollection SerialTasks;
	/// <summary>
	/// True from BuildLoginTasks until a login callback path finishes, and StartupRoutine polls it.
	/// Its default of false lets the routine pass straight through when login is skipped.
	/// </summary>
	protected bool IsLoading;
	private GameObject _audioManagerGO;
	/// <summary>
	/// Set once SetupHud's HUD callback runs. When it is true, StartupRoutine does not start the
	/// multiplayer sync.
	/// </summary>
	private bool _waitForConnection;

	private SalvageCrateScreenPresenter _crateScreen;
	private BusyService _busy;
	private SaveDataService _saveData;
	private InventoryPresenter _inventoryScreen;
	private LeagueBadgeRewardController _leagueBadgeReward;
	private HudManager _hudController;
	private IGameObjectFactory _gameObjectFactory;
	private CameraRigController _cameraRig;
	private IGuiScreenController _screenNavigator;
	private PlayerSetupController _playerSetup;
	private MultiplayerSyncService _multiplayerSync;
	private UserDataStore _experienceTracker;
	private ResultsScreenController _resultsScreen;
	private ReviewPromptController _reviewPrompt;
	private WorldLoaderService _worldLoader;
	private HealthService _progressService;
	private IServiceRequestFactory _serviceRequests;
	private InventoryService _inventory;
	private PurchaseRetryTicker _worldSwitcher;
	private MessageBus _socialMessages;
	private FriendScreenController _friendScreen;
	private PremiumPurchaseHandler _chatService;
	private CubeInventory _cubes;
	private PlayerCharacterService _playerCharacter;
	private ICubeCatalog _cubeCatalog;
	private WorldSwitchInfo _worldSwitchState;
	private ScreenLoadSequencer _loadSequencer;
	private ClanSeasonRewardComponent _rewardService;
	private BattleExperienceService _battleService;

	#region Svelto Injected
	/// <summary>
	/// Each property below is filled by the container through Inject. Properties with a private
	/// getter are only read inside this class.
	/// </summary>
	[Inject]
	internal SalvageCrateScreenPresenter CrateScreen {
		get{ return _crateScreen; }
		set{ _crateScreen = value; }
	}

	[Inject]
	internal BusyService Busy {
		get{ return _busy; }
		set{ _busy = value; }
	}

	[Inject]
	internal SaveDataService SaveData {
		get{ return _saveData; }
		set{ _saveData = value; }
	}

	[Inject]
	internal InventoryPresenter InventoryScreen {
		get{ return _inventoryScreen; }
		set{ _inventoryScreen = value; }
	}

	[Inject]
	internal LeagueBadgeRewardController LeagueBadgeReward {
		get{ return _leagueBadgeReward; }
		set{ _leagueBadgeReward = value; }
	}

	[Inject]
	internal HudManager HudController {
		get{ return _hudController; }
		set{ _hudController = value; }
	}

	[Inject]
	internal IGameObjectFactory GameObjectFactory {
		get{ return _gameObjectFactory; }
		set{ _gameObjectFactory = value; }
	}

	[Inject]
	internal CameraRigController CameraRig {
		get{ return _cameraRig; }
		set{ _cameraRig = value; }
	}

	[Inject]
	internal IGuiScreenController ScreenNavigator {
		get{ return _screenNavigator; }
		set{ _screenNavigator = value; }
	}

	[Inject]
	internal PlayerSetupController PlayerSetup {
		get{ return _playerSetup; }
		set{ _playerSetup = value; }
	}

	[Inject]
	internal MultiplayerSyncService MultiplayerSync {
		private get{ return _multiplayerSync; }
		set{ _multiplayerSync = value; }
	}

	[Inject]
	internal UserDataStore ExperienceTracker {
		private get{ return _experienceTracker; }
		set{ _experienceTracker = value; }
	}

	[Inject]
	internal ResultsScreenController ResultsScreen {
		get{ return _resultsScreen; }
		set{ _resultsScreen = value; }
	}

	[Inject]
	internal ReviewPromptController ReviewPrompt {
		private get{ return _reviewPrompt; }
		set{ _reviewPrompt = value; }
	}

	[Inject]
	internal WorldLoaderService WorldLoader {
		get{ return _worldLoader; }
		set{ _worldLoader = value; }
	}

	[Inject]
	internal HealthService ProgressService {
		private get{ return _progressService; }
		set{ _progressService = value; }
	}

	[Inject]
	internal IServiceRequestFactory ServiceRequests {
		get{ return _serviceRequests; }
		set{ _serviceRequests = value; }
	}

	[Inject]
	internal InventoryService Inventory {
		private get{ return _inventory; }
		set{ _inventory = value; }
	}

	[Inject]
	internal PurchaseRetryTicker WorldSwitcher {
		get{ return _worldSwitcher; }
		set{ _worldSwitcher = value; }
	}

	[Inject]
	internal MessageBus SocialMessages {
		private get{ return _socialMessages; }
		set{ _socialMessages = value; }
	}

	[Inject]
	internal FriendScreenController FriendScreen {
		private get{ return _friendScreen; }
		set{ _friendScreen = value; }
	}

	[Inject]
	internal PremiumPurchaseHandler ChatService {
		private get{ return _chatService; }
		set{ _chatService = value; }
	}

	[Inject]
	internal CubeInventory Cubes {
		private get{ return _cubes; }
		set{ _cubes = value; }
	}

	[Inject]
	internal PlayerCharacterService PlayerCharacter {
		get{ return _playerCharacter; }
		set{ _playerCharacter = value; }
	}

	[Inject]
	internal ICubeCatalog CubeCatalog {
		get{ return _cubeCatalog; }
		set{ _cubeCatalog = value; }
	}

	[Inject]
	internal WorldSwitchInfo WorldSwitchState {
		private get{ return _worldSwitchState; }
		set{ _worldSwitchState = value; }
	}

	[Inject]
	internal ScreenLoadSequencer LoadSequencer {
		private get{ return _loadSequencer; }
		set{ _loadSequencer = value; }
	}

	[Inject]
	internal ClanSeasonRewardComponent RewardService {
		private get{ return _rewardService; }
		set{ _rewardService = value; }
	}

	[Inject]
	internal BattleExperienceService BattleService {
		private get{ return _battleService; }
		set{ _battleService = value; }
	}
	#endregion
	
	/// <summary>
	/// Called by the framework after injection, so every injected service is available when the
	/// routine starts.
	/// </summary>
	public void OnFrameworkInitialized()
	{
		TaskRunner.Instance.Run(new Func<IEnumerator>(StartupRoutine));
	}

	protected SerialTaskCollection BuildLoginTasks()
	{
		IsLoading = true;

		SerialTaskCollection tasks = new SerialTaskCollection ();

		// The login request is keyed by the local Steam user's ID as a string. Its answer goes to
		// OnLoginDataLoaded on success or OnLoginDataFailed on failure.
		var request = ServiceRequests.Create<LoginDataRequest,string>(Steamworks.SteamUser.GetSteamID().ToString());
		request.SetAnswer(new ServiceAnswer<LoginDataResponse>(OnLoginDataLoaded,OnLoginDataFailed));
		tasks.Add(request);

		return tasks;
	}

	protected virtual IEnumerator StartupRoutine()
	{
		// Keyboard shortcuts stay blocked for the whole load and are restored near the end of the
		// routine.
		ScreenNavigator.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
		InitializeWorld();
		Busy.ShowBusyOverlay();

		// Each yielded request runs to completion before the next step. Errors from the stats
		// request go to the standard error dialogue.
		yield return ServiceRequests.Create<IStatsRequest>().SetAnswer(new ServiceAnswer<IDictionary<int, WeaponStatsData>>(ErrorDialogueService.ShowServiceError));
		yield return RewardService.CreateResetRequest();

		RewardService.RequestRewards();
		SocialMessages.Connect();
		WorldLoader.LoadWorld();

		// Yielding null waits one frame per check. The player is spawned only after the world
		// reports that it has loaded.
		while (!WorldLoader.IsWorldLoaded())
			yield return null;

		PlayerCharacter.Spawn();
		HudController.SetLoading(true);
		Utility.Console.LogWarning(StringLookup.Get(-1237773645));

		while (!HudController.IsReady())
			yield return null;

		HudController.Activate();
		Utility.Console.LogWarning(StringLookup.Get(-1237773604));

		while (HudController.IsBusy())
			yield return null;

		HudController.SetLoading(false);

		// Login only runs when Steam is ready. Otherwise IsLoading stays false and the wait below
		// passes at once.
		if (SteamService.GetInstance().IsReady())
		{
			SerialTasks = BuildLoginTasks();
			yield return SerialTasks;
		}

		// Waits for one of the login callback paths to finish: a failure, an empty response, or
		// the HUD setup reached through the award sequence.
		while (IsLoading)
			yield return null;

		FriendScreen.HideScreen();

		yield return CrateScreen.FetchCratesRoutine(new Action<ServiceBehaviour>(ErrorDialogueService.ShowServiceError));

		yield return WorldSwitcher.CreatePurchaseTask();

		// Polled each frame until every service in AreServicesReady reports ready, and then until
		// any pending save completes.
		while (!AreServicesReady ())
			yield return null;

		while (SaveData.IsSaving())
			yield return null;

		yield return RewardsRoutine();

		Utility.Console.LogWarning(StringLookup.Get(-1237773593));
		ScreenNavigator.SetShortCutMode(ShortCutMode.AllShortCuts);
		PlayerSetup.Finish();
		ScreenNavigator.ShowStartScreen();

		// Multiplayer sync runs only in simulation multiplayer mode, and only when the garage path
		// has not already set _waitForConnection.
		if (WorldSwitchState.GetMode() == WorldSwitchMode.SimulationMP && !_waitForConnection)
		{
			MultiplayerSync.Begin();
			Utility.Console.LogWarning(StringLookup.Get(-1237773824));

			while (MultiplayerSync.IsSyncing())
				yield return null;
		}

		// The flag is cleared before applying, so the settings analytics are sent once per change.
		if (GameSettings.HasChanges)
		{
			GameSettings.HasChanges = false;
			ApplySettings();
		}

		Utility.Console.BatchLog = true;
		Utility.Console.Log(StringLookup.Get(-1237773781));
	}

	/// <summary>
	/// Short-circuits on the first service that is not ready, so all nine checks must pass for it
	/// to return true.
	/// </summary>
	protected bool AreServicesReady()
	{
		if (!CrateScreen.HasScreen ()) return false;
		if (!WorldLoader.IsWorldLoaded ()) return false;
		if (!InventoryScreen.IsReady ()) return false;
		if (!LeagueBadgeReward.CanShowBadge ()) return false;
		if (!PlayerCharacter.IsLoaded())
			return false;
		if(!CubeCatalog.IsLoaded())
			return false;
		if(!SocialMessages.IsConnected())
			return false;
		if(!RewardService.IsDataLoaded())
			return false;
		if(!BattleService.IsReady())
			return false;

		return true;
	}

	protected void InitializeWorld()
	{
		Busy.Show(StringLookup.Get(-1237774206));
		CameraRig.Reset();
	}

	protected void ApplySettings()
	{
		AnalyticsEvents.LogUintLevel(ProgressService.GetLevel());
		AnalyticsEvents.LogTransferResult(ChatService.HasTransferred());
	}

	protected void HideLoadingScreen()
	{
		Busy.Hide();
	}

	private void OnLoginDataLoaded(LoginDataResponse response)
	{
		// Each statistic key becomes one line of the results text and one float analytics event.
		// Convert.ToSingle throws if a value cannot be converted.
		StringBuilder msg = new StringBuilder();
		string statName;
		var statistics = response.GetStatistics();
		msg = new StringBuilder();
		foreach(var v in statistics)
		{
			statName = v.Key.ToString();
			float statValue = Convert.ToSingle( v.Value);
			msg.AppendLine(statName);
			AnalyticsEvents.LogFloatEvent(statName, statValue);
		}

		// There are three outcomes. If statistics are present, the results dialog is shown and the
		// reward sequence waits for its Submit click. If there are pending rewards but no
		// statistics, the sequence runs at once. Otherwise loading ends here. In the first two
		// cases IsLoading stays true until SetupHud's callback clears it.
		if (msg.Length > 0) 
		{
			ResultsScreen.Show (msg.ToString ());
			HideLoadingScreen ();
			ScreenNavigator.ShowScreen (GuiScreens.BundleAwardDialog);
			ResultsScreen.Dialog.Submit.onClick.Add (new EventDelegate(() => RunBundleAwardSequence (response.GetRewardData ())));
		} 
		else if (response.GetPendingRewards().Length > 0) 
		{
			HideLoadingScreen ();
			RunBundleAwardSequence (response.GetRewardData ());
		} 
		else 
		{
			IsLoading = false;
		}
	}

	private void OnLoginDataFailed(ServiceBehaviour behaviour)
	{
		IsLoading = false;
	}

	/// <summary>
	/// InitializeWorld and ShowGarage are handed to the sequencer as callbacks for the award
	/// sequence.
	/// </summary>
	private void RunBundleAwardSequence(Dictionary<string, object> data)
	{
		LoadSequencer.RunSequence(
			data,
			InitializeWorld,
			ShowGarage);
	}

	/// <summary>
	/// Clears the inventory selection, marks the transfer done, then refreshes the cube inventory.
	/// Only after the refresh and the HUD preparation complete are the layout applied, the HUD
	/// shown, onReady run, IsLoading cleared and _waitForConnection set.
	/// </summary>
	private void SetupHud(Action onReady)
	{
		InitializeWorld();
		Inventory.SelectItem(null);
		ChatService.SetTransferred(true);
		Cubes.RefreshInventory(() => HudController.Prepare(() =>
		{
			HudController.ApplyLayout();
			HudController.Show();

			if (onReady != null)
				onReady();

			IsLoading = false;
			_waitForConnection = true;
		}));
	}

	/// <summary>
	/// Shows each pending reward screen in a fixed order and waits frame by frame while it is
	/// active, so only one is on screen at a time. Screens with nothing to show are skipped.
	/// </summary>
	private IEnumerator RewardsRoutine()
	{
		HideLoadingScreen();

		if (RewardService.HasRewards())
		{
			ScreenNavigator.ShowScreen(GuiScreens.ClanSeasonRewardScreen);

			while (RewardService.IsActive())
				yield return null;
		}

		if (BattleService.HasExperience())
		{
			ScreenNavigator.ShowScreen(GuiScreens.BattleExperienceScreen);

			while (BattleService.IsActive())
				yield return null;
		}

		if (CrateScreen.HasCurrentCrate())
		{
			CrateScreen.OpenScreen(0);
			Utility.Console.LogWarning(StringLookup.Get(-1237773748));

			while (CrateScreen.IsActive())
				yield return null;
		}

		Utility.Console.LogWarning(StringLookup.Get(-1237773945));
		ReviewPrompt.TryShowReviewPopup();
		Utility.Console.LogWarning(StringLookup.Get(-1237773912));

		while (ReviewPrompt.IsReviewOpen())
			yield return null;

		if (InventoryScreen.HasPendingItems())
		{
			InventoryScreen.ShowPendingItems();
			Utility.Console.LogWarning(StringLookup.Get(-1237773844));

			while (InventoryScreen.IsInteractive())
				yield return null;
		}

		if (LeagueBadgeReward.HasNewBadge())
		{
			LeagueBadgeReward.OnShow();
			Utility.Console.LogWarning(StringLookup.Get(-1237774041));

			while (LeagueBadgeReward.IsActive())
				yield return null;
		}

		// Loops while a level-up is pending, each time waiting until it has been shown.
		while (ExperienceTracker.HasPendingLevelUp())
		{
			Utility.Console.LogWarning(StringLookup.Get(-1237773959));

			while (!ExperienceTracker.IsLevelUpShown())
				yield return null;
		}
	}

	/// <summary>
	/// Passed to the award sequence. It opens the garage screen once the HUD is ready.
	/// </summary>
	private void ShowGarage()
	{
		SetupHud(() => ScreenNavigator.ShowScreen(GuiScreens.Garage));
	}
}
