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
	protected SerialTaskCollection SerialTasks;
	protected bool IsLoading;
	private GameObject _audioManagerGO;
	private bool _waitForConnection;

	private SalvageCrateScreenPresenter _loginService;
	private BusyService _sceneLoader;
	private SaveDataService _saveData;
	private InventoryPresenter _inventoryService;
	private LeagueBadgeRewardController _currencyService;
	private HudManager _hudController;
	private IGameObjectFactory _gameObjectFactory;
	private CameraRigController _cameraRig;
	private IGuiScreenController _screenNavigator;
	private PlayerSetupController _playerSetup;
	private MultiplayerSyncService _multiplayerSync;
	private UserDataStore _experienceTracker;
	private ResultsScreenController _resultsScreen;
	private ReviewPromptController _matchmakingQueue;
	private WorldLoaderService _worldLoader;
	private HealthService _progressService;
	private IServiceRequestFactory _serviceRequests;
	private InventoryService _sessionState;
	private PurchaseRetryTicker _worldSwitcher;
	private MessageBus _entityPool;
	private FriendScreenController _audioController;
	private PremiumPurchaseHandler _chatService;
	private CubeInventory _taskDispatcher;
	private PlayerCharacterService _playerCharacter;
	private ICubeCatalog _modeSettings;
	private WorldSwitchInfo _worldSwitchState;
	private ScreenLoadSequencer _dialogService;
	private ClanSeasonRewardComponent _rewardService;
	private BattleExperienceService _battleService;

	#region Svelto Injected
	[Inject]
	internal SalvageCrateScreenPresenter LoginService {
		get{ return _loginService; }
		set{ _loginService = value; }
	}

	[Inject]
	internal BusyService SceneLoader {
		get{ return _sceneLoader; }
		set{ _sceneLoader = value; }
	}

	[Inject]
	internal SaveDataService SaveData {
		get{ return _saveData; }
		set{ _saveData = value; }
	}

	[Inject]
	internal InventoryPresenter InventoryService {
		get{ return _inventoryService; }
		set{ _inventoryService = value; }
	}

	[Inject]
	internal LeagueBadgeRewardController CurrencyService {
		get{ return _currencyService; }
		set{ _currencyService = value; }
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
	internal ReviewPromptController MatchmakingQueue {
		private get{ return _matchmakingQueue; }
		set{ _matchmakingQueue = value; }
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
	internal InventoryService SessionState {
		private get{ return _sessionState; }
		set{ _sessionState = value; }
	}

	[Inject]
	internal PurchaseRetryTicker WorldSwitcher {
		get{ return _worldSwitcher; }
		set{ _worldSwitcher = value; }
	}

	[Inject]
	internal MessageBus EntityPool {
		private get{ return _entityPool; }
		set{ _entityPool = value; }
	}

	[Inject]
	internal FriendScreenController AudioController {
		private get{ return _audioController; }
		set{ _audioController = value; }
	}

	[Inject]
	internal PremiumPurchaseHandler ChatService {
		private get{ return _chatService; }
		set{ _chatService = value; }
	}

	[Inject]
	internal CubeInventory TaskDispatcher {
		private get{ return _taskDispatcher; }
		set{ _taskDispatcher = value; }
	}

	[Inject]
	internal PlayerCharacterService PlayerCharacter {
		get{ return _playerCharacter; }
		set{ _playerCharacter = value; }
	}

	[Inject]
	internal ICubeCatalog ModeSettings {
		get{ return _modeSettings; }
		set{ _modeSettings = value; }
	}

	[Inject]
	internal WorldSwitchInfo WorldSwitchState {
		private get{ return _worldSwitchState; }
		set{ _worldSwitchState = value; }
	}

	[Inject]
	internal ScreenLoadSequencer DialogService {
		private get{ return _dialogService; }
		set{ _dialogService = value; }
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
	
	public void OnFrameworkInitialized()
	{
		TaskRunner.Instance.Run(new Func<IEnumerator>(StartupRoutine));
	}

	protected SerialTaskCollection BuildLoginTasks()
	{
		IsLoading = true;

		SerialTaskCollection task_list = new SerialTaskCollection ();

		var request = ServiceRequests.Create<LoginDataRequest,string>(Steamworks.SteamUser.GetSteamID().ToString());
		request.SetAnswer(new ServiceAnswer<LoginDataResponse>(OnGetServerClusterInfo,OnClusterRequestFail));
		task_list.Add(request);

		return task_list;
	}

	protected virtual IEnumerator StartupRoutine()
	{
		ScreenNavigator.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
		InitializeWorld();
		SceneLoader.ShowBusyOverlay();

		yield return ServiceRequests.Create<IStatsRequest>().SetAnswer(new ServiceAnswer<IDictionary<int, WeaponStatsData>>(ErrorDialogueService.ShowServiceError));
		yield return RewardService.CreateResetRequest();

		RewardService.RequestRewards();
		EntityPool.Connect();
		WorldLoader.LoadWorld();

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

		if (SteamService.GetInstance().IsReady())
		{
			SerialTasks = BuildLoginTasks();
			yield return SerialTasks;
		}

		while (IsLoading)
			yield return null;

		AudioController.HideScreen();

		yield return LoginService.FetchCratesRoutine(new Action<ServiceBehaviour>(ErrorDialogueService.ShowServiceError));

		yield return WorldSwitcher.CreatePurchaseTask();

		while (!AreServicesReady ())
			yield return null;

		while (SaveData.IsSaving())
			yield return null;

		yield return RewardsRoutine();

		Utility.Console.LogWarning(StringLookup.Get(-1237773593));
		ScreenNavigator.SetShortCutMode(ShortCutMode.AllShortCuts);
		PlayerSetup.Finish();
		ScreenNavigator.ShowStartScreen();

		if (WorldSwitchState.GetMode() == WorldSwitchMode.SimulationMP && !_waitForConnection)
		{
			MultiplayerSync.Begin();
			Utility.Console.LogWarning(StringLookup.Get(-1237773824));

			while (MultiplayerSync.IsSyncing())
				yield return null;
		}

		if (GameSettings.HasChanges)
		{
			GameSettings.HasChanges = false;
			ApplySettings();
		}

		Utility.Console.BatchLog = true;
		Utility.Console.Log(StringLookup.Get(-1237773781));
	}

	protected bool AreServicesReady()
	{
		if (!LoginService.HasScreen ()) return false;
		if (!WorldLoader.IsWorldLoaded ()) return false;
		if (!InventoryService.IsReady ()) return false;
		if (!CurrencyService.CanShowBadge ()) return false;
		if (!PlayerCharacter.IsLoaded())
			return false;
		if(!ModeSettings.IsLoaded())
			return false;
		if(!EntityPool.IsConnected())
			return false;
		if(!RewardService.IsDataLoaded())
			return false;
		if(!BattleService.IsReady())
			return false;

		return true;
	}

	protected void InitializeWorld()
	{
		SceneLoader.Show(StringLookup.Get(-1237774206));
		CameraRig.Reset();
	}

	protected void ApplySettings()
	{
		AnalyticsEvents.LogUintLevel(ProgressService.GetLevel());
		AnalyticsEvents.LogTransferResult(ChatService.HasTransferred());
	}

	protected void HideLoadingScreen()
	{
		SceneLoader.Hide();
	}

	private void OnGetServerClusterInfo(LoginDataResponse response)
	{
		StringBuilder msg = new StringBuilder();
		string type_name;
		var upgrade_weapon_uses = response.GetStatistics();
		msg = new StringBuilder();
		foreach(var v in upgrade_weapon_uses)
		{
			type_name = v.Key.ToString();
			float update_uses = Convert.ToSingle( v.Value);
			msg.AppendLine(type_name);
			AnalyticsEvents.LogFloatEvent(type_name, update_uses);
		}

		if (msg.Length > 0) 
		{
			ResultsScreen.Show (msg.ToString ());
			HideLoadingScreen ();
			ScreenNavigator.ShowScreen (GuiScreens.BundleAwardDialog);
			ResultsScreen.Dialog.Submit.onClick.Add (new EventDelegate(() => ActivateRequestBundleAwardService (response.GetRewardData ())));
		} 
		else if (response.GetPendingRewards().Length > 0) 
		{
			HideLoadingScreen ();
			ActivateRequestBundleAwardService (response.GetRewardData ());
		} 
		else 
		{
			IsLoading = false;
		}
	}

	private void OnClusterRequestFail(ServiceBehaviour behaviour)
	{
		IsLoading = false;
	}

	private void ActivateRequestBundleAwardService(Dictionary<string, object> data)
	{
		DialogService.RunSequence(
			data,
			InitializeWorld,
			ActivateServerClusterInterface);
	}

	private void SetupHud(Action onReady)
	{
		InitializeWorld();
		SessionState.SelectItem(null);
		ChatService.SetTransferred(true);
		TaskDispatcher.RefreshInventory(() => HudController.Prepare(() =>
		{
			HudController.ApplyLayout();
			HudController.Show();

			if (onReady != null)
				onReady();

			IsLoading = false;
			_waitForConnection = true;
		}));
	}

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

		if (LoginService.HasCurrentCrate())
		{
			LoginService.OpenScreen(0);
			Utility.Console.LogWarning(StringLookup.Get(-1237773748));

			while (LoginService.IsActive())
				yield return null;
		}

		Utility.Console.LogWarning(StringLookup.Get(-1237773945));
		MatchmakingQueue.TryShowReviewPopup();
		Utility.Console.LogWarning(StringLookup.Get(-1237773912));

		while (MatchmakingQueue.IsReviewOpen())
			yield return null;

		if (InventoryService.HasPendingItems())
		{
			InventoryService.ShowPendingItems();
			Utility.Console.LogWarning(StringLookup.Get(-1237773844));

			while (InventoryService.IsInteractive())
				yield return null;
		}

		if (CurrencyService.HasNewBadge())
		{
			CurrencyService.OnShow();
			Utility.Console.LogWarning(StringLookup.Get(-1237774041));

			while (CurrencyService.IsActive())
				yield return null;
		}

		while (ExperienceTracker.HasPendingLevelUp())
		{
			Utility.Console.LogWarning(StringLookup.Get(-1237773959));

			while (!ExperienceTracker.IsLevelUpShown())
				yield return null;
		}
	}

	private void ActivateServerClusterInterface()
	{
		SetupHud(() => ScreenNavigator.ShowScreen(GuiScreens.Garage));
	}
}
