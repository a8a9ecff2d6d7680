/*
 * Builds the main context in three calls made in order. OnContextCreated fills the container and
 * the engines root. OnContextInitialized adds the GUI states, the machine listeners and the late
 * engines. OnContextDestroyed clears the static reference and unlinks the Photon clients. The
 * container, ticker, engines root, screen controller and social event dispatcher are fields shared
 * by every private step. A later Build or Inject resolves against bindings made earlier, so many
 * steps depend on their order; AsInstance binds an object made here, and AsSingle lets the
 * container make one shared instance.
 */
using SinglePlayerServiceLayer.Photon;
using Mothership;
using Mothership.Garage.Thumbnail;
using Svelto.Command;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.ES.Legacy;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Ticker;
using Simulation.SinglePlayer;
using UnityEngine;

// The main context's composition root, started by the main scene's MainContext after login: binds the game's services
// in the container, builds the engines root with its engines, and sets going what runs by itself.
internal sealed class MainCompositionRoot : ICompositionRoot
{
	// The root of the running main context, for the host (Unity's part) that loads the scene.
	internal static MainCompositionRoot current;

	/// <summary>
	/// Every binding goes into this container, and the Build and Inject calls below resolve against
	/// it.
	/// </summary>
	internal ContextContainer container;

	/// <summary>
	/// Ticked by the ticker it is created with, and bound as the entity factory and, through a
	/// WeakReference, as the entity system context.
	/// </summary>
	internal EnginesRoot enginesRoot;

	internal ITicker ticker;

	/// <summary>
	/// This one controller is bound as both IGuiScreenController and ShortCutManager, is ticked,
	/// and is given every screen passed to AddScreen.
	/// </summary>
	internal readonly GuiScreenController screens = new GuiScreenController();

	/// <summary>
	/// Shared by the clan bindings, the lobby listener, the service bindings and the lobby
	/// handlers; OnContextDestroyed removes its Dispatch from the social peer.
	/// </summary>
	private readonly PhotonEventDispatcher events = new PhotonEventDispatcher();

	/// <summary>
	/// Connected in BindEventHandlers and disconnected in OnContextDestroyed.
	/// </summary>
	private readonly SinglePlayerPhotonClient singlePlayer = new SinglePlayerPhotonClient();

	public void OnContextCreated(UnityContext context)
	{
		// Points at this root until OnContextDestroyed clears it.
		current = this;
		container = new ContextContainer(context.contextNotifier);
		ticker = new UnityTicker();
		// The engines root takes the ticker, so the ticker must be made first.
		enginesRoot = new EnginesRoot(ticker);
		// The container binds itself, so objects it injects can ask for IContainer.
		container.Bind<IContainer>().AsInstance(container);
		// The context's notifier is bound so that AddEngines can register engines for framework
		// destruction.
		container.Bind<IContextNotifer>().AsInstance(context.contextNotifier);
		container.Bind<ITicker>().AsInstance(ticker);
		// Entities are created through the engines root under the IEntityFactory key.
		container.Bind<IEntityFactory>().AsInstance(enginesRoot);
		container.Bind<WeakReference<IEntitySystemContext>>().AsInstance(new WeakReference<IEntitySystemContext>(enginesRoot));
		// BindServices later casts the built ICommandBuilder back to CommandBuilder to bind it
		// also as IPayloadFactory, which relies on this binding.
		container.Bind<ICommandBuilder>().AsInstance(new CommandBuilder(new CommandFactory(container)));
		// The order matters: BindSocialScreens builds the FriendRequestFactory bound in
		// BindServices, AddEngines builds the NetworkStunObservable bound there, and BindStartup
		// builds binders bound in BindSocialScreens.
		BindServices(context);
		BindSocialScreens();
		AddEngines();
		BindStartup(context);
	}

	private void BindServices(UnityContext context)
	{
		// The shared TaskRunner gets a pausable task pool before any service here is built.
		TaskRunner.Instance.taskPool = new PausableTaskPool();
		// A second, separate GameWebServicesRequestFactory instance is bound as
		// IPlayerDataRequestFactory further down.
		container.Bind<IServiceRequestFactory>().AsInstance(new GameWebServicesRequestFactory());
		CommandBus commandBus = new CommandBus();
		container.Bind<CommandBus>().AsInstance(commandBus);
		// One CommandBus answers both keys; BindEventHandlers later sets its connection.
		container.Bind<INetworkEventSink>().AsInstance(commandBus);
		container.Bind<ClockCycleService>().AsSingle<ClockCycleService>();
		container.Bind<HealthService>().AsSingle<HealthService>();
		container.Bind<ShieldService>().AsSingle<ShieldService>();
		container.Bind<BurnRegistry>().AsSingle<BurnRegistry>();
		container.Bind<PlayerBlinkDispatcher>().AsSingle<PlayerBlinkDispatcher>();
		container.Bind<ChatLog>().AsSingle<ChatLog>();
		container.Bind<AtlasBuilderService>().AsSingle<AtlasBuilderService>();
		container.Bind<AtlasPackerService>().AsSingle<AtlasPackerService>();
		container.Bind<IAtlasProvider>().AsSingle<AtlasProvider>();
		container.Bind<GameResultService>().AsSingle<GameResultService>();
		container.Bind<HudPanel>().AsSingle<HudPanel>();
		container.Bind<SessionService>().AsSingle<SessionService>();
		container.Bind<ViewModel>().AsSingle<ViewModel>();
		container.Bind<InventoryModel>().AsSingle<InventoryModel>();
		container.Bind<EquipmentModel>().AsSingle<EquipmentModel>();
		container.Bind<MessageBus>().AsSingle<MessageBus>();
		container.Bind<BusyService>().AsSingle<BusyService>();
		// This same instance is also bound as ServiceRequestFactory2 in BindSocialScreens.
		container.Bind<FriendRequestFactory>().AsInstance(new FriendRequestFactory());
		container.Bind<IPlayerDataRequestFactory>().AsInstance(new GameWebServicesRequestFactory());
		container.Bind<IPayloadFactory>().AsInstance((CommandBuilder)container.Build<ICommandBuilder>());
		container.Bind<PrefabFactory>().AsSingle<PrefabFactory>();
		container.Bind<InstanceDispatcher>().AsSingle<InstanceDispatcher>();
		container.Bind<ProfileService>().AsSingle<ProfileService>();
		container.Bind<ShotDispatcher>().AsSingle<ShotDispatcher>();
		container.Bind<HitLogService>().AsSingle<HitLogService>();
		container.Bind<ICubeTypeRepository>().AsSingle<CubeTypeRepository>();
		ChunkUpdateBatcher chunkUpdates = new ChunkUpdateBatcher();
		container.Bind<ChunkUpdateBatcher>().AsInstance(chunkUpdates);
		// The bound instance and the ticked instance are the same object.
		ticker.Add(chunkUpdates);
		container.Bind<GridService>().AsSingle<GridService>();
		container.Bind<NodeRepository>().AsSingle<NodeRepository>();
		container.Bind<ShapeProvider>().AsSingle<ShapeProvider>();
		container.Bind<PieceGroupMover>().AsSingle<PieceGroupMover>();
		container.Bind<ICollisionIndicatorManagementComponent>().AsSingle<CollisionIndicatorManagementComponent>();
		container.Bind<CollisionResolver>().AsSingle<CollisionResolver>();
		// Built right after binding, so the ticker ticks the single instance that the container
		// hands out.
		ticker.Add(container.Build<CollisionResolver>());
		container.Bind<IGuiScreenController>().AsInstance(screens);
		ticker.Add(screens);
		container.Bind<ShortCutManager>().AsInstance(screens);
		container.Bind<FullscreenService>().AsSingle<FullscreenService>();
		container.Bind<ScreenNavigator>().AsSingle<ScreenNavigator>();
		container.Bind<PermissionService>().AsSingle<PermissionService>();
		container.Bind<WorldSwitchInfo>().AsSingle<WorldSwitchInfo>();
		// Takes the scene's ConfigProvider as it exists now; FindObjectOfType gives null when the
		// scene has none.
		container.Bind<ConfigProvider>().AsInstance(Object.FindObjectOfType<ConfigProvider>());
		// The key ContextBehaviour is served by RestartSessionCommand.
		container.Bind<ContextBehaviour>().AsSingle<RestartSessionCommand>();
		container.Bind<TestModeScreenComponent>().AsSingle<TestModeScreenComponent>();
		container.Bind<ScreenComponent>().AsSingle<ScreenComponent>();
		container.Bind<BuildModeScreenPresenter>().AsSingle<BuildModeScreenPresenter>();
		PlayMakerFsmRegistry fsms = new PlayMakerFsmRegistry();
		container.Bind<PlayMakerFsmRegistry>().AsInstance(fsms);
		// One registry answers both keys; the Fsms property of GarageTutorialController gets this
		// object.
		container.Bind<CommandDispatcher>().AsInstance(fsms);
		container.Bind<InventoryService>().AsSingle<InventoryService>();
		container.Bind<CubeInventory>().AsSingle<CubeInventory>();
		container.Bind<LeagueBadgeRewardController>().AsSingle<LeagueBadgeRewardController>();
		// The item sprites are named from the cube types, once these are loaded.
		ItemSpriteNameProvider itemSprites = new ItemSpriteNameProvider();
		container.Bind<ItemSpriteNameProvider>().AsInstance(itemSprites);
		// The cube data request runs now, between bindings. It needs the factory and repository
		// bound above. The sprite provider is injected and initialised only when the load calls
		// back.
		CubeTypeLoader.Load(container.Build<IServiceRequestFactory>(), container.Build<ICubeTypeRepository>(), () => container.Inject(itemSprites).OnFrameworkInitialized());
		container.Bind<SlotTracker>().AsSingle<SlotTracker>();
		container.Bind<NotifierService>().AsSingle<NotifierService>();
		container.Bind<TransactionService>().AsSingle<TransactionService>();
		container.Bind<LoadingService>().AsSingle<LoadingService>();
		container.Bind<RobotShopPresenter>().AsSingle<RobotShopPresenter>();
		container.Bind<GarageThumbnailLoader>().AsSingle<GarageThumbnailLoader>();
		container.Bind<WeaponOrderingView>().AsSingle<WeaponOrderingView>();
		container.Bind<MachineLoadEvents>().AsSingle<MachineLoadEvents>();
		container.Bind<WeaponOrderSaver>().AsSingle<WeaponOrderSaver>();
		container.Bind<ItemCubeCounter>().AsSingle<ItemCubeCounter>();
		container.Bind<WeaponOrderingController>().AsSingle<WeaponOrderingController>();
		container.Bind<DailyBonusCheckCommand>().AsSingle<DailyBonusCheckCommand>();
		container.Bind<SessionTimeTracker>().AsSingle<SessionTimeTracker>();
		container.Bind<ICubeSpawner>().AsSingle<CubeSpawner>();
		container.Bind<NotificationQueues>().AsSingle<NotificationQueues>();
		container.Bind<SalvageCrateScreenPresenter>().AsSingle<SalvageCrateScreenPresenter>();
		container.Bind<ReviewPromptController>().AsSingle<ReviewPromptController>();
		container.Bind<GenericPopUpScreen>().AsSingle<GenericPopUpScreen>();
		container.Bind<AvatarSelectionPresenter>().AsSingle<AvatarSelectionPresenter>();
		container.Bind<IInputMask>().AsSingle<InputMaskState>();
		TutorialMessageDispatcher tutorialMessages = new TutorialMessageDispatcher();
		container.Bind<TutorialMessageDispatcher>().AsInstance(tutorialMessages);
		// The controller shares the tutorial dispatcher bound just above; it is injected later, in
		// AddScreens.
		container.Bind<GarageTutorialController>().AsInstance(new GarageTutorialController(tutorialMessages));
		container.Bind<IGameObjectFactory>().AsInstance(new GameObjectFactory(container));
		// ErrorDialogueService gets the factory as soon as the factory is bound.
		ErrorDialogueService.SetLoadingScreen(container.Build<IGameObjectFactory>());
		container.Bind<GameObjectPool>().AsSingle<GameObjectPool>();
		container.Bind<ComponentPool>().AsSingle<ComponentPool>();
		container.Bind<CrackDecalPool>().AsSingle<CrackDecalPool>();
		container.Bind<StunEffectFactory>().AsSingle<StunEffectFactory>();
		// AddEngines wraps this same observable in a NetworkStunObserver for the stun effects
		// engine.
		container.Bind<NetworkStunObservable>().AsInstance(new NetworkStunObservable());
		container.Bind<AudioService>().AsSingle<AudioService>();
		container.Bind<ColliderSource>().AsSingle<ColliderSource>();
		container.Bind<HardpointService>().AsSingle<HardpointService>();
		container.Bind<ShopService>().AsSingle<ShopService>();
		container.Bind<EffectPool>().AsSingle<EffectPool>();
		container.Bind<TagService>().AsSingle<TagService>();
		container.Bind<NovaEffectSpawner>().AsSingle<NovaEffectSpawner>();
		container.Bind<IMonoBehaviourFactory>().AsInstance(new MonoBehaviourFactory());
		container.Bind<OverlayFactoryProvider>().AsSingle<OverlayFactoryProvider>();
		container.Bind<NodeFactory>().AsSingle<NodeFactory>();
		container.Bind<HitEffects>().AsSingle<HitEffects>();
		container.Bind<TargetFinder>().AsSingle<TargetFinder>();
		container.Bind<PlayerStats2>().AsSingle<PlayerStats2>();
		container.Bind<MachineSpawnContexts>().AsSingle<MachineSpawnContexts>();
		container.Bind<HudStyleRegistry>().AsSingle<HudStyleRegistry>();
		container.Bind<IIntBoolEvents>().AsSingle<PlayerDeathNotifier>();
		container.Bind<OverclockLevelPresenter>().AsSingle<OverclockLevelPresenter>();
		container.Bind<InGameStatProvider>().AsInstance(new DestroyedCubesInProtectionStat());
		// Each of these is bound under its own type and ticked.
		BindTicked(new CrosshairState());
		BindTicked(new ItemNotifier());
		BindTicked(new SoundEventQueue());
		BindTicked(new CubeActivator());
		// Injected but not bound, so Build cannot return this spawner.
		container.Inject(new TargetEffectSpawner());
		container.Bind<EventDispatcher>().AsSingle<EventDispatcher>();
		container.Bind<ItemEventBus>().AsSingle<ItemEventBus>();
		container.Bind<ObserverFactory>().AsSingle<ObserverFactory>();
		// Injected first, then bound and ticked as that same object.
		BindTicked(container.Inject(new DestroyedCubeAwardEngine()));
		container.Bind<TargetPool>().AsSingle<TargetPool>();
		ticker.Add(container.Build<TargetPool>());
		// The target indicators are made from the prefab that the main scene holds, four at most.
		Transform indicator = context.transform.Find("TargetIndicator");
		// Find looks only at the context's direct children, by name; when there is no such child,
		// the pool stays uninitialised.
		if (indicator != null)
			container.Build<TargetPool>().Initialize(indicator.gameObject, 4);
		container.Bind<RocketChargeController>().AsSingle<RocketChargeController>();
		ticker.Add(container.Build<RocketChargeController>());
		container.Bind<ItemSelectionService>().AsSingle<ItemSelectionService>();
		// ReadinessGate serves this key and is built in OnContextInitialized.
		container.Bind<IRequestPolicy>().AsSingle<ReadinessGate>();
		container.Bind<CubeCategoryCounts>().AsSingle<CubeCategoryCounts>();
		container.Bind<MachineExtent>().AsSingle<MachineExtent>();
		container.Bind<CubesByType>().AsSingle<CubesByType>();
		container.Bind<CubePlacementLog>().AsSingle<CubePlacementLog>();
		container.Bind<EventWiring>().AsSingle<EventWiring>();
		// Built straight after binding, so it exists from creation on.
		container.Build<EventWiring>();
		container.Bind<ItemActivationDispatcher>().AsSingle<ItemActivationDispatcher>();
		container.Bind<ModelFactory>().AsSingle<ModelFactory>();
		container.Bind<HardwareEntityBuilder>().AsSingle<HardwareEntityBuilder>();
		container.Bind<TargetRegistry>().AsSingle<TargetRegistry>();
		container.Bind<AmmoProvider>().AsSingle<AmmoProvider>();
		container.Bind<InputSettings>().AsSingle<InputSettings>();
		container.Bind<InputDeviceSource>().AsSingle<InputDeviceSource>();
		// The key MechInputManager is served by AIBotSpawner, which is built in
		// OnContextInitialized.
		container.Bind<MechInputManager>().AsSingle<AIBotSpawner>();
		container.Bind<ReconStreak>().AsSingle<ReconStreak>();
		container.Bind<WorldSwitchCoordinator>().AsSingle<WorldSwitchCoordinator>();
		// Runs last in this method because it builds the CommandBus, INetworkEventSink and
		// ColliderSource bound above.
		BindEventHandlers();
	}

	// The social screens (clan, friends, party, chat): their services, and the binders that join their views to controllers.
	private void BindSocialScreens()
	{
		container.Bind<Robocraft.GUI.GuiComponentFactory>().AsSingle<Robocraft.GUI.GuiComponentFactory>();
		container.Bind<IAvatarService>().AsSingle<AvatarService>();
		container.Bind<IAvatarLoader>().AsSingle<AvatarLoader>();
		container.Bind<ChatChannelList>().AsSingle<ChatChannelList>();
		// Injected here, then bound as that same object.
		container.Bind<BattleModeEntry>().AsInstance(container.Inject(new BattleModeEntry()));
		container.Bind<EditableTextFieldViewInitializer>().AsSingle<EditableTextFieldViewInitializer>();
		container.Bind<AddFriendViewInitializer>().AsSingle<AddFriendViewInitializer>();
		container.Bind<SocialScreensBinder>().AsSingle<SocialScreensBinder>();
		// The FriendRequestFactory instance bound in BindServices also answers
		// ServiceRequestFactory2.
		container.Bind<ServiceRequestFactory2>().AsInstance(container.Build<FriendRequestFactory>());
		container.Bind<ServiceContainer>().AsSingle<ServiceContainer>();
		// Given the shared dispatcher; the object itself is neither kept nor bound.
		new ClanEventBindings(events);
		container.Bind<SocialScreenManager>().AsSingle<SocialScreenManager>();
		container.Bind<ClanViewBinderService>().AsSingle<ClanViewBinderService>();
		container.Bind<ClanPopupController>().AsSingle<ClanPopupController>();
		container.Bind<SocialPopupPresenter>().AsSingle<SocialPopupPresenter>();
		container.Bind<PartyPopupMenuPresenter>().AsSingle<PartyPopupMenuPresenter>();
		container.Bind<PopupMenuInitializer>().AsSingle<PopupMenuInitializer>();
		container.Bind<NotificationsBoxInjector>().AsSingle<NotificationsBoxInjector>();
		container.Bind<FriendScreenController>().AsSingle<FriendScreenController>();
		container.Bind<IComponentResourceHandlerRepository>().AsSingle<ComponentResourceHandlerRepository>();
		container.Bind<ClanSeasonRewardComponent>().AsSingle<ClanSeasonRewardComponent>();
		// Built now and added as a GUI state.
		screens.AddScreen(container.Build<ClanSeasonRewardComponent>());
		container.Bind<ChatCommandRegistry>().AsSingle<ChatCommandRegistry>();
		container.Bind<DialogPresenter>().AsSingle<DialogPresenter>();
		container.Bind<FriendListCommands>().AsSingle<FriendListCommands>();
		// Built right away rather than on first request.
		container.Build<FriendListCommands>();
		container.Bind<PlayerProfile>().AsSingle<PlayerProfile>();
		container.Bind<GameModeAvailabilityController>().AsSingle<GameModeAvailabilityController>();
	}

	/// <summary>
	/// The one service is bound under T and ticked, so Build&lt;T&gt; returns the ticked object.
	/// </summary>
	private void BindTicked<T>(T service) where T : ITickable
	{
		container.Bind<T>().AsInstance(service);
		ticker.Add(service);
	}

	// The Photon event dispatchers: social and lobby events come on the social client (LobbyEventListener hangs the
	// dispatcher on it), single-player events on the single-player client; each handler is called by its event code.
	// The game server connection's status changes go from the command bus to the network event handler, which dispatches
	// them as network events.
	private void BindEventHandlers()
	{
		new LobbyEventListener(events);
		new ServiceBindings().Register(events);
		AddEventHandler(events, new LobbyEventHandler());
		AddEventHandler(events, new EnterBattleEventHandler());
		// Build returns the handler that AddEventHandler bound just above; the OnBattleEntered
		// method of ColliderSource is subscribed to it.
		container.Build<EnterBattleEventHandler>().Subscribe(new Provider(), container.Build<ColliderSource>().OnBattleEntered, null);
		PhotonEventDispatcher singlePlayerEvents = new PhotonEventDispatcher();
		// Single-player events go to their own dispatcher, so its handlers never see social codes.
		singlePlayer.EventReceived += singlePlayerEvents.Dispatch;
		AddEventHandler(singlePlayerEvents, new SpawnRobotErrorEventHandler());
		AddEventHandler(singlePlayerEvents, new ExperienceUpdateListener());
		// Both clients connect only after their dispatchers hold their handlers.
		ServiceLayerCleanup.GetInstance().GetPeer().Connect();
		singlePlayer.Connect();
		NetworkEventDispatcher networkEvents = new NetworkEventDispatcher();
		container.Bind<IMessageBus>().AsInstance(networkEvents);
		// In one expression, the handler is created with the network dispatcher and the CommandBus
		// as sink, set as the bus's connection, and bound.
		container.Bind<NetworkEventHandler>().AsInstance(container.Build<CommandBus>().connection = new NetworkEventHandler(networkEvents, container.Build<INetworkEventSink>()));
	}

	/// <summary>
	/// Registers the handler by its code cast to byte, so a code of 266 would land on key 10; the
	/// handler is also bound under its own type T.
	/// </summary>
	private void AddEventHandler<T>(PhotonEventDispatcher dispatcher, T handler) where T : IBattleEventHandler
	{
		dispatcher.Add((byte)handler.GetHandledEventCode(), handler.HandleEvent);
		container.Bind<T>().AsInstance(handler);
	}

	// The session and time services, and what starts with the main context: the scene's GUI under the context is injected
	// and joined to its controllers, and GameBootstrap runs the start-up sequence once the framework is initialised.
	private void BindStartup(UnityContext context)
	{
		container.Bind<UnityContext>().AsInstance(context);
		// AppEventService is added as a component on the context's GameObject, and that component
		// is bound.
		container.Bind<AppEventService>().AsInstance(context.gameObject.AddComponent<AppEventService>());
		container.Bind<PremiumPurchaseHandler>().AsSingle<PremiumPurchaseHandler>();
		container.Bind<TimeSubscriptionService>().AsSingle<TimeSubscriptionService>();
		container.Bind<ServerClock>().AsSingle<ServerClock>();
		container.Bind<MatchClock>().AsSingle<MatchClock>();
		// The AddListener callbacks of WeaponService are given spawned machines, both in
		// AddMachineListeners and for the speedometer.
		container.Bind<WeaponService>().AsSingle<WeaponService>();
		BindTicked(new FrameTickService());
		container.Bind<TimeSyncListener>().AsSingle<TimeSyncListener>();
		container.Bind<SocialCommandScheduler>().AsSingle<SocialCommandScheduler>();
		container.Bind<ServerSessionInfo>().AsSingle<GameServerSessionInfo>();
		container.Bind<SessionBootstrapper>().AsSingle<SessionBootstrapper>();
		// These three are built straight after binding, so they exist from start-up.
		container.Build<TimeSyncListener>();
		container.Build<SocialCommandScheduler>();
		container.Build<SessionBootstrapper>();
		container.Bind<SaveDataService>().AsSingle<SaveDataService>();
		container.Bind<InventoryPresenter>().AsSingle<InventoryPresenter>();
		container.Bind<HudManager>().AsSingle<HudManager>();
		container.Bind<CameraRigController>().AsSingle<CameraRigController>();
		container.Bind<PlayerSetupController>().AsSingle<PlayerSetupController>();
		container.Bind<MultiplayerSyncService>().AsSingle<MultiplayerSyncService>();
		container.Bind<UserDataStore>().AsSingle<UserDataStore>();
		container.Bind<ResultsScreenController>().AsSingle<ResultsScreenController>();
		container.Bind<WorldLoaderService>().AsSingle<WorldLoaderService>();
		container.Bind<PlayerCharacterService>().AsSingle<PlayerCharacterService>();
		container.Bind<ICubeCatalog>().AsSingle<CubeCatalog>();
		container.Bind<ProfileService2>().AsSingle<ProfileService2>();
		container.Bind<ScreenLoadSequencer>().AsSingle<ScreenLoadSequencer>();
		container.Bind<BattleExperienceService>().AsSingle<BattleExperienceService>();
		// These three services are also GUI states.
		screens.AddScreen(container.Build<BattleExperienceService>());
		screens.AddScreen(container.Build<HudManager>());
		screens.AddScreen(container.Build<ResultsScreenController>());
		container.Bind<PurchaseRetryTicker>().AsSingle<PurchaseRetryTicker>();
		ticker.Add(container.Build<PurchaseRetryTicker>());
		// Injects every MonoBehaviour under the context, inactive ones included, skipping the
		// context itself; it runs after all the bindings made so far.
		foreach (MonoBehaviour behaviour in context.GetComponentsInChildren<MonoBehaviour>(true))
			if (behaviour != context)
				container.Inject(behaviour);
		// Views are joined only after their behaviours have been injected.
		JoinViews(context);
		// The social screens binder gets the context's own GameObject.
		container.Build<SocialScreensBinder>().SetGameObject(context.gameObject);
		container.Bind<GameBootstrap>().AsSingle<GameBootstrap>();
		// Built last, after every binding of the creation steps.
		container.Build<GameBootstrap>();
	}

	// The scene's GUI views that a receiver joins to their controllers: each receiver is handed its views' objects.
	private void JoinViews(UnityContext context)
	{
		// A fresh binder, injected but not bound, joins the confirmation dialogs.
		JoinViews<Mothership.GUI.Clan.ConfirmationDialogView>(context, container.Inject(new ConfirmationDialogBinder()));
		JoinViews<Robocraft.GUI.GenericPopupMenuView>(context, container.Build<PopupMenuInitializer>());
		JoinViews<Mothership.GUI.Social.NotificationsBoxView>(context, container.Build<NotificationsBoxInjector>());
		JoinViews<Mothership.GUI.Clan.EditableTextFieldView>(context, container.Build<EditableTextFieldViewInitializer>());
		JoinViews<AddFriendView>(context, container.Build<AddFriendViewInitializer>());
	}

	/// <summary>
	/// Includes inactive views; when there are none, the receiver is never called.
	/// </summary>
	private static void JoinViews<T>(UnityContext context, IGameObjectReceiver receiver) where T : Component
	{
		foreach (T view in context.GetComponentsInChildren<T>(true))
			receiver.SetGameObject(view.gameObject);
	}

	// The GUI states the screen controller shows.
	private void AddScreens()
	{
		// Called from OnContextInitialized rather than at creation, so these states are added
		// after the scene's behaviours are injected.
		screens.AddScreen(container.Build<TestModeScreenComponent>());
		screens.AddScreen(container.Build<ScreenComponent>());
		screens.AddScreen(container.Build<BuildModeScreenPresenter>());
		// States with no controller of their own are PlainScreenState objects that give a screen,
		// a top bar style and a shortcut mode.
		screens.AddScreen(new PlainScreenState(GuiScreens.BuildMode, TopBarStyle.ExitAndHelp, ShortCutMode.BuildMode));
		screens.AddScreen(new PlainScreenState(GuiScreens.BattleStatsScreen, TopBarStyle.OffScreen, ShortCutMode.OnlyEsc));
		screens.AddScreen(container.Build<LeagueBadgeRewardController>());
		screens.AddScreen(container.Build<SalvageCrateScreenPresenter>());
		screens.AddScreen(container.Build<GenericPopUpScreen>());
		// Added with a factory, so the presenter is built only when that lambda is called.
		screens.AddScreen(GuiScreens.AvatarSelection, () => container.Build<AvatarSelectionPresenter>());
		// The tutorial controller bound in BindServices gets its injected properties here.
		container.Inject(container.Build<GarageTutorialController>());
		container.Build<GarageThumbnailLoader>();
		container.Build<WeaponOrderingController>();
		// Ticked only from initialisation on.
		ticker.Add(container.Build<SessionTimeTracker>());
	}

	/// <summary>
	/// Engines that must hear of the framework's destruction are registered with the context
	/// notifier before they are added.
	/// </summary>
	private void AddEngines()
	{
		RespawnRequestObserver respawnRequests = new RespawnRequestObserver();
		container.Bind<RespawnRequestObserver>().AsInstance(respawnRequests);
		RespawnEngine respawn = container.Inject(new RespawnEngine(respawnRequests));
		container.Build<IContextNotifer>().AddFrameworkDestructionListener(respawn);
		enginesRoot.AddEngine(respawn);
		// One ItemSource and one ItemContext link ItemStatusEngine with ItemCooldownEngine, which
		// observes both through subjects.
		ItemSource itemSource = new ItemSource();
		ItemContext itemContext = new ItemContext();
		ItemActivatedObservable itemActivated = new ItemActivatedObservable();
		// Bound so that others can build it; the cooldown engine observes it through an
		// IntSubject.
		container.Bind<ItemActivatedObservable>().AsInstance(itemActivated);
		enginesRoot.AddEngine(container.Inject(new ItemStatusEngine(itemSource, itemContext)));
		ItemCooldownEngine itemCooldowns = container.Inject(new ItemCooldownEngine(new IntSubject(itemActivated), new ItemDescriptorSubject(itemContext), new EquippedItemSubject(itemSource)));
		container.Build<IContextNotifer>().AddFrameworkDestructionListener(itemCooldowns);
		enginesRoot.AddEngine(itemCooldowns);
		ItemCategoryEngine itemCategories = container.Inject(new ItemCategoryEngine());
		container.Build<IContextNotifer>().AddFrameworkDestructionListener(itemCategories);
		enginesRoot.AddEngine(itemCategories);
		enginesRoot.AddEngine(container.Inject(new TurretTargetingEngine()));
		enginesRoot.AddEngine(new AeroflakStatsEngine());
		enginesRoot.AddEngine(new WeaponStatsEngine());
		enginesRoot.AddEngine(new WeaponStatsEngine2());
		enginesRoot.AddEngine(new WeaponStatsEngine3());
		enginesRoot.AddEngine(new ShieldLifetimeEngine());
		enginesRoot.AddEngine(container.Inject(new NanoBeamTargetEngine()));
		enginesRoot.AddEngine(new ActionDispatchEngine());
		// Observes the NetworkStunObservable bound in BindServices.
		StunEffectsEngine stunEffects = container.Inject(new StunEffectsEngine(new NetworkStunObserver(container.Build<NetworkStunObservable>())));
		container.Build<IContextNotifer>().AddFrameworkDestructionListener(stunEffects);
		enginesRoot.AddEngine(stunEffects);
		enginesRoot.AddEngine(new FriendNodeAudioEngine());
		enginesRoot.AddEngine(new HideOnCloseEngine());
		enginesRoot.AddEngine(new LiftAudioEngine());
	}

	/// <summary>
	/// Runs after OnContextCreated; the screens, the request policy and the machine listeners are
	/// set up here.
	/// </summary>
	public void OnContextInitialized()
	{
		AddScreens();
		// Building it here makes the ReadinessGate before the machine listeners are attached.
		container.Build<IRequestPolicy>();
		AddMachineListeners();
		container.Build<HardwareEntityBuilder>();
		// For each spawned machine that belongs to the main player, starts a speedometer HUD on
		// the rigidbody of its first target.
		container.Build<WeaponService>().AddListener(spawned => { if (spawned.IsMainPlayer) new SpeedometerHudController().Initialize(spawned.Context.Targets[0].Rigidbody, ticker, container.Build<IGameObjectFactory>(), container.Build<ItemNotifier>()); });
		container.Build<MechInputManager>();
		container.Build<WorldSwitchCoordinator>();
		// This engine is added at initialisation, after the engines added at creation.
		AutoRegenHealEngine autoHeal = container.Inject(new AutoRegenHealEngine());
		container.Build<IContextNotifer>().AddFrameworkDestructionListener(autoHeal);
		enginesRoot.AddEngine(autoHeal);
	}

	// The battle's registries take each machine that spawns (its player, root, rigidbody, cube grid, cubes and their
	// health, spawn context), and the hits on it.
	private void AddMachineListeners()
	{
		WeaponService machines = container.Build<WeaponService>();
		machines.AddListener(container.Build<AudioService>().OnMachineSpawned);
		machines.AddListener(container.Build<HardpointService>().OnMachineSpawned);
		machines.AddListener(container.Build<NodeFactory>().OnMachineSpawned);
		machines.AddListener(container.Build<HitEffects>().OnMachineSpawned);
		machines.AddListener(container.Build<PlayerStats2>().OnMachineSpawned);
		machines.AddListener(container.Build<TargetFinder>().OnMachineSpawned);
		machines.AddListener(container.Build<PrefabFactory>().OnMachineSpawned);
		machines.AddListener(container.Build<MachineSpawnContexts>().OnMachineSpawned);
		// PlayerStats2 and TargetFinder also hear of chunk damage.
		container.Build<EventDispatcher>().AddChunkDamageListener(container.Build<PlayerStats2>().OnChunkDamage);
		container.Build<EventDispatcher>().AddChunkDamageListener(container.Build<TargetFinder>().OnChunkDamage);
	}

	public void OnContextDestroyed()
	{
		// Clears the static only if it still points at this root, so a root created later keeps
		// its reference.
		if (current == this)
			current = null;
		// Detaches the shared dispatcher from the social peer's events.
		ServiceLayerCleanup.GetInstance().GetPeer().EventReceived -= events.Dispatch;
		singlePlayer.Disconnect();
	}
}

/// <summary>
/// The scene component for this context; its generic base takes MainCompositionRoot as the root
/// type.
/// </summary>
internal sealed class MainContext : UnityContext<MainCompositionRoot>
{
}
