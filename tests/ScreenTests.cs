/*
 * xUnit tests that drive the main context's screens, presenters and FSM actions against a scripted
 * fake server and a stepped engine host. Each test registers replies per operation code with
 * ws.On, acts through a screen, view or FSM action, advances frames with EngineHost.RunFrames or
 * RunUntil, then checks the requests in ws.Received, captured log lines or view state. ScreenTests
 * reuses one composition root from its class fixture, so its constructor resets the server, shared
 * static caches, frame time and login, and closes every open screen before each test.
 * ScreenStartupTests resets the engine host and loads a fresh main scene per test, so the handlers
 * it passes in answer start-up requests.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ExitGames.Client.Photon;
using GameServer;
using Mothership;
using Mothership.Garage.Thumbnail;
using PlayMaker;
using Steamworks;
using Svelto.Factories;
using Svelto.ServiceLayer;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests here share the fixture's root and its container, so any state one test leaves in a service
/// can reach the next; the constructor's resets are what keep tests independent.
/// </summary>
public class ScreenTests : IClassFixture<MainContextFixture>, IDisposable
{
	readonly MainCompositionRoot root;
	readonly GuiScreenController screens;
	/// <summary>
	/// Handlers registered with On stay until Server.ResetAll runs in the next constructor;
	/// registering the same code again replaces the reply, which the avatar and tutorial tests use
	/// to fail a request and then let the retry succeed.
	/// </summary>
	readonly Server ws = Server.Get("webservices");

	/// <summary>
	/// Holds the text of every message logged while this instance is subscribed; analytics checks
	/// match exact strings in it.
	/// </summary>
	readonly List<string> log = new List<string>();

	public ScreenTests(MainContextFixture fixture)
	{
		// Subscribed first, so messages raised by the resets and screen closing below are captured
		// as well.
		Application.logMessageReceived += OnLog;
		// Frame-counting tests rely on 1/60 s per frame; for example 150 frames is 2.5 s of engine
		// time.
		EngineHost.FixedDeltaTime = 1f / 60f;
		// The fixture's root outlives each test, so per-test server handlers and friend-list slot
		// states are cleared here.
		Server.ResetAll();
		FriendListState.SlotStates.Clear();
		root = fixture.root;
		screens = root.screens;
		while (screens.IsVisible()) screens.HideCurrentScreen(false);
		// A null username stands for a logged-out player; tests needing a login set "pilot".
		Authentication.User.Instance().Username = null;
	}

	/// <summary>
	/// Unsubscribes so a finished test instance stops collecting messages.
	/// </summary>
	public void Dispose() { Application.logMessageReceived -= OnLog; }

	void OnLog(string message, string stackTrace, LogType type) { log.Add(message); }

	/// <summary>
	/// Builds from the shared container; the tests depend on what Get returns seeing the same state
	/// the screens change, such as the match WorldSwitchInfo holds after TestMode is shown.
	/// </summary>
	T Get<T>() { return root.container.Build<T>(); }

	/// <summary>
	/// Copies each (key, value) pair into the response's Parameters; a repeated key keeps its last
	/// value and no pairs yields an empty reply.
	/// </summary>
	static OperationResponse Reply(params (byte key, object value)[] parameters)
	{
		var response = new OperationResponse();
		foreach (var p in parameters) response.Parameters[p.key] = p.value;
		return response;
	}

	/// <summary>
	/// Showing TestMode while logged out opens nothing and sets no match; the same call after login
	/// opens the screen and sets the TestZone match.
	/// </summary>
	[Fact]
	public void TestModeScreenSwitchesToTheTestZoneOnlyForALoggedInPlayer()
	{
		screens.ShowScreen(GuiScreens.TestMode);
		Assert.False(screens.IsVisible());
		Assert.Null(Get<WorldSwitchInfo>().GetMatch());
		Authentication.User.Instance().Username = "pilot";
		screens.ShowScreen(GuiScreens.TestMode);
		Assert.True(screens.IsScreenActive(GuiScreens.TestMode));
		MatchParameters match = Get<WorldSwitchInfo>().GetMatch();
		Assert.Equal(("TestZone", GameModeType.TestMode), (match.GetName(), match.GetGameMode()));
	}

	/// <summary>
	/// Screens stack: opening build mode over the paint selector clears fullscreen, and hiding
	/// build mode returns to the selector and sets fullscreen again.
	/// </summary>
	[Fact]
	public void PaintColourSelectorTakesTheWholeScreenWhileShownAndGivesItBackForBuildMode()
	{
		var fullscreen = Get<FullscreenService>();
		screens.ShowScreen(GuiScreens.PaintColorSelector);
		Assert.True(fullscreen.IsFullscreen());
		// The fragment holds no caller of the selector's OpenBuildMode (its build mode button); the test calls it as that would.
		Get<BuildModeScreenPresenter>().OpenBuildMode();
		Assert.True(screens.IsScreenActive(GuiScreens.BuildMode) && !fullscreen.IsFullscreen());
		screens.HideCurrentScreen(true);
		Assert.True(screens.IsScreenActive(GuiScreens.PaintColorSelector) && fullscreen.IsFullscreen());
	}

	/// <summary>
	/// The cube selector's top bar style depends on the shortcut mode set before it is shown:
	/// BackTop by default, the tutorial style after SetShortCutMode.
	/// </summary>
	[Fact]
	public void CubeSelectorOpensAndClosesWithTheTutorialBarsInTheTutorial()
	{
		var selector = Get<ScreenComponent>();
		screens.ShowScreen(GuiScreens.CubeSelector);
		Assert.True(selector.IsActive());
		Assert.Equal(TopBarStyle.BackTop, selector.GetTopBarStyle());
		screens.HideCurrentScreen(true);
		Assert.False(selector.IsActive());
		screens.SetShortCutMode(ShortCutMode.Tutorial_CubeSelector);
		screens.ShowScreen(GuiScreens.CubeSelector);
		Assert.Equal(TopBarStyle.Tutorial_CubeSelector, selector.GetTopBarStyle());
	}

	/// <summary>
	/// Thumbnail saving runs from a slot change, while loading waits until the slot request has
	/// described the slot.
	/// </summary>
	[Fact]
	public void GarageThumbnailIsUploadedUnderItsHashedKeyWithTheSlotSavedAndLoadedOnceTheSlotIsKnown()
	{
		Authentication.User.Instance().Username = "pilot";
		var slot = new UniqueSlotIdentifier(7, 9);
		var stored = new Dictionary<string, byte[]>();
		// Op 87 stores the uploaded bytes under the key in parameter 1, so op 88 can hand the same
		// bytes back later.
		ws.On(87, r => { stored[(string)r.Parameters[1]] = (byte[])r.Parameters[2]; return new OperationResponse(); });
		ws.On(88, r => Reply((2, stored[(string)r.Parameters[1]])));
		// 3000000000 is above int.MaxValue; the saved value travels as an int and is read back
		// with an unchecked uint cast: 3000000000 becomes -1294967296 as an int and returns to
		// 3000000000.
		ws.On(89, r => Reply((45, 3000000000u)));
		ws.On(45, r => new OperationResponse());
		// Op 38 is the slot request's reply; parameters 40 and 41 match the slot's 7 and 9.
		ws.On(38, r => Reply((45, 1), (42, "Tank"), (40, "7"), (41, "9")));
		var loader = Get<GarageThumbnailLoader>();
		Texture2D ready = null;
		loader.SetThumbnailCreator(new GameObject("ThumbnailCamera").AddComponent<ThumbnailCreator>());
		loader.SetReadyCallback((id, texture) => ready = texture);
		// The 3 passed here is the value later expected in parameter 55 of the save request.
		Get<SlotTracker>().SlotChanged(slot, 3, 120);
		EngineHost.RunFrames(6);
		// Exactly one upload happened, keyed by BuildCacheKey of "7-9", the slot's two numbers
		// joined by a dash.
		Assert.Equal(GarageThumbnailLoader.BuildCacheKey("7-9"), Assert.Single(stored.Keys));
		var save = ws.Received.Find(r => r.OperationCode == 45).Parameters;
		Assert.Equal(("7-9", 3, 3000000000u), ((string)save[54], (int)save[55], unchecked((uint)(int)save[45])));
		ready = null;
		// Requested before the slot is known: the ready callback must stay unset.
		loader.RequestThumbnail(slot);
		Assert.Null(ready);
		// Executing the slot request (answered by op 38) makes the slot known, so the next request
		// loads the stored bytes through op 88.
		Get<IServiceRequestFactory>().Create<ISlotRequest>().Execute();
		EngineHost.RunFrames(3);
		loader.RequestThumbnail(slot);
		EngineHost.RunFrames(3);
		Assert.Equal(128, ready.width);
	}

	[Fact]
	public void WeaponBarShowsTheLoadedOrderThenTheOtherWeaponsAndSavesThemAllAsThePlayerReordersIt()
	{
		// Every weapon here is the small size, so each category maps to one item key.
		int Key(ItemCategory category) { return EntityDescriptorFactory.GetItemId(category, ItemSize.Small); }
		// Places each cube at a distinct x on one row, giving each entry its own position.
		ChunkDamageEntry Cube(byte x, ItemCategory category) { return new ChunkDamageEntry(new Byte3(x, 0, 0), new PersistentCubeData { itemData = new ItemDescriptorImpl(category, ItemSize.Small) }); }
		int rocketKey = Key(ItemCategory.RocketLauncher), chaingunKey = Key(ItemCategory.Chaingun), laserKey = Key(ItemCategory.LaserCannon);
		// Op 98 is the saved order for the slot: rocket then chaingun, with no laser.
		ws.On(98, r => Reply((60, new[] { rocketKey, chaingunKey })));
		ws.On(99, r => new OperationResponse());
		var view = Get<WeaponOrderingView>();
		var cubes = Get<NodeRepository>();
		// The fragment holds no caller that loads a garage slot into build mode; the test tells it as that caller would.
		Get<MachineLoadEvents>().Dispatch(5);
		EngineHost.RunFrames(3);
		cubes.AddEntry(Cube(1, ItemCategory.Chaingun), new GameObject("Chaingun"));
		ChunkDamageEntry rocket = Cube(2, ItemCategory.RocketLauncher);
		cubes.AddEntry(rocket, new GameObject("Rocket"));
		cubes.AddEntry(Cube(3, ItemCategory.RocketLauncher), new GameObject("Rocket"));
		cubes.AddEntry(Cube(4, ItemCategory.LaserCannon), new GameObject("Laser"));
		// Buttons follow the loaded order and append the laser, which the saved order lacked; the
		// two rocket cubes share one button.
		Assert.Equal(new[] { rocketKey, chaingunKey, laserKey }, view.buttons.ConvertAll(b => b.itemDescriptorKey));
		// Moving a button to its own place still sends a save, op 99, listing every weapon key.
		view.MoveButton(0, 0);
		EngineHost.RunFrames(3);
		var saved = ws.Received.Find(r => r.OperationCode == 99).Parameters;
		Assert.Equal(5u, saved[54]);
		Assert.Equal(new[] { rocketKey, chaingunKey, laserKey }, saved[60]);
		// One rocket cube remains, so all three weapons stay in the order.
		cubes.RemoveEntry(rocket);
		Assert.Equal(3, Get<WeaponOrderingController>().GetOrderedItems().Count());
		// A newly built entry at x = 3 is expected to remove the remaining rocket, after which the
		// order keeps only chaingun and laser.
		cubes.RemoveEntry(Cube(3, ItemCategory.RocketLauncher));
		Assert.Equal(new[] { chaingunKey, laserKey }, Get<WeaponOrderingController>().GetOrderedItems()._order);
		// Clicking a button makes that weapon's key the repository's selected item.
		view.ClickButton(2);
		Assert.Equal(laserKey, cubes.selectedItem);
	}

	[Fact]
	public void DailyBonusCheckReportsAReturningPlayerOnceLoggedIn()
	{
		// Op 63 reports a server time one hour back, as a UTC file time.
		ws.On(63, r => Reply((71, DateTime.UtcNow.AddHours(-1).ToFileTimeUtc())));
		var check = Get<DailyBonusCheckCommand>();
		// Logged out, the check asks for Push and sends no request.
		Assert.Equal(ScreenResult.Push, check.OnShow());
		Assert.Empty(ws.Received);
		Authentication.User.Instance().Username = "pilot";
		// Once logged in, this call starts the request; the frames let its reply arrive before the
		// next check.
		check.OnShow();
		EngineHost.RunFrames(3);
		// After the reply the check returns None and an analytics flag marks the player as
		// returning.
		Assert.Equal(ScreenResult.None, check.OnShow());
		Assert.Contains("[Analytics] event: FlagChanged, On, IsReturningPlayer", log);
	}

	[Fact]
	public void TimeOnEachScreenIsReportedWhenTheScreenChanges()
	{
		screens.ShowScreen(GuiScreens.CubeSelector);
		// Larger frames make three frames add up to a measurable time on the first screen;
		// switching screens reports the time spent on the screen left.
		EngineHost.FixedDeltaTime = 30f;
		EngineHost.RunFrames(3);
		screens.ShowScreen(GuiScreens.PaintColorSelector);
		Assert.Contains("[Analytics] event: StringStringCount, Session, CubeSelector, 2", log);
	}

	/// <summary>
	/// The true argument lets GetComponentInChildren find components on inactive objects too, such
	/// as views whose screens are closed.
	/// </summary>
	T Scene<T>() { return Get<Svelto.Context.UnityContext>().GetComponentInChildren<T>(true); }

	[Fact]
	public void AvatarScreenLetsOnlyPremiumPlayersUploadTheirPictureAsASmallJpgAndSavesTheChoice()
	{
		Authentication.User.Instance().Username = "pilot";
		// Captured by the op 81 handler, so changing it later changes what the next premium query
		// returns.
		int premiumSeconds = 0;
		ws.On(82, r => Reply((1, false), (2, 0)));
		ws.On(81, r => Reply((86, premiumSeconds)));
		foreach (byte op in new byte[] { 83, 84, 85 }) ws.On(op, r => new OperationResponse());
		AvatarSelectionView view = Scene<AvatarSelectionView>();
		screens.ShowScreen(GuiScreens.AvatarSelection);
		EngineHost.RunFrames(3);
		// Non-premium: the view is open with the buy button shown and the upload button hidden.
		Assert.True(view.gameObject.activeSelf && view.BuyPremiumButtonGameObject.activeSelf && !view.UploadButtonGameObject.activeSelf);
		view.HandleButtonInput(ButtonType.PurchasePremium);
		Assert.Contains("https://store.steampowered.com/app/301520/", EngineHost.OpenedUrls);
		premiumSeconds = 3600;
		// After a purchase the premium query answers 3600 seconds, and the view swaps the buy
		// button for the upload button.
		Get<PremiumPurchaseHandler>().OnPremiumPurchaseSuccess(TimeSpan.FromHours(1));
		EngineHost.RunFrames(3);
		Assert.True(view.UploadButtonGameObject.activeSelf && !view.BuyPremiumButtonGameObject.activeSelf);
		string file = System.IO.Path.GetTempFileName();
		// A 640×480 JPG is written to a temporary file; the upload later arrives at 100×100.
		System.IO.File.WriteAllBytes(file, new Texture2D(640, 480, TextureFormat.RGB24, false).EncodeToJPG());
		view.HandleButtonInput(ButtonType.Upload);
		var path = view.GetComponent<FileBrowser>().path;
		path.value = file;
		path.Submit();
		// Thirty frames let the chosen file load before the selections below.
		EngineHost.RunFrames(30);
		UICamera.Click(view.PresetAvatarGameObjects[0]);
		Assert.True(view.PresetAvatarGameObjects[0].transform.Find("border default image").gameObject.activeSelf);
		view.HandleButtonInput(ButtonType.SelectCustomAvatar);
		// Op 84 fails with return code 1, so Confirm must end in the error dialog rather than
		// closing the view.
		ws.On(84, r => new OperationResponse { ReturnCode = 1, DebugMessage = "busy" });
		view.HandleButtonInput(ButtonType.Confirm);
		GenericErrorDialogue dialog = null;
		Assert.True(EngineHost.RunUntil(() => (dialog = UnityEngine.Object.FindObjectOfType<GenericErrorDialogue>()) != null && dialog.isOpen, 10));
		// The busy indicator is not left showing while the error dialog is open.
		Assert.False(Get<BusyService>().IsShown);
		ws.On(84, r => new OperationResponse());
		// The dialog's confirm action retries the upload, now answered by the succeeding handler.
		dialog.Shown.GetConfirmAction()();
		EngineHost.RunFrames(3);
		var uploaded = new Texture2D(1, 1, TextureFormat.RGB24, false);
		// Parameter 1 of the upload must decode as an image; LoadImage resizes the 1×1 texture to
		// the image's size.
		Assert.True(uploaded.LoadImage((byte[])ws.Received.Find(r => r.OperationCode == 84).Parameters[1]));
		Assert.Equal((100, 100), (uploaded.width, uploaded.height));
		Assert.True(Authentication.User.Instance().Avatar.IsCustomAvatar);
		Assert.False(view.gameObject.activeSelf);
		// Only one op 85 request is sent, even though the upload ran twice.
		Assert.Single(ws.Received, r => r.OperationCode == 85);
	}

	// The garage tutorial on its screen, with the session loaded: the server's time an hour ago, firing allowed.
	GarageTutorialController Tutorial(out TutorialScreenBase screen)
	{
		// FriendListState is static and outlives each test, so its three cached chat flags are
		// cleared before the session loads.
		FriendListState.CachedWhisperFlag = FriendListState.CachedMuteAllFlag = FriendListState.CachedLocalChatFlag = null;
		ws.On(63, r => Reply((71, DateTime.UtcNow.AddHours(-1).ToFileTimeUtc())));
		// Op 122 answers the three chat flags with true, false and false.
		ws.On(122, r => Reply((140, true), (141, false), (142, false)));
		var tutorial = Get<GarageTutorialController>();
		screen = Scene<TutorialScreenBase>();
		// The fragment holds no caller that starts the garage tutorial on its screen; the test starts it as that would.
		tutorial.Activate();
		tutorial.ShowScreen(screen);
		// The test fails if the session has not loaded within the limit of 10 given to RunUntil.
		Assert.True(EngineHost.RunUntil(tutorial.IsSessionLoaded, 10));
		return tutorial;
	}

	/// <summary>
	/// Runs the FSM action for T and steps frames until its callback gives a result or the limit of
	/// 5 runs out; null comes back if no result arrives, which the NotNull checks catch.
	/// </summary>
	static object Run<T>(PlayMakerFSM fsm, params object[] inputs)
	{
		object results = null;
		fsm.RunAction(typeof(T), inputs, r => results = r);
		EngineHost.RunUntil(() => results != null, 5);
		return results;
	}

	[Fact]
	public void TutorialFsmCommandsShowTheDialogToggleInputAndReportStepsWithinADayOfTheSession()
	{
		TutorialScreenBase screen;
		var tutorial = Tutorial(out screen);
		Assert.True(((aqf)tutorial).__ne60aab86c2b696fc2e011e74());
		// A second tutorial screen, destroyed before the dialog is shown, says nothing more.
		UnityEngine.Object.Destroy(root.container.Inject(UnityEngine.Object.Instantiate(screen)).gameObject);
		EngineHost.RunFrame();
		Run<ShowTutorialDialogCommandParameters>(screen.stateMachine, "Place a cube here", 2);
		Assert.Equal(("Place a cube here", true), (screen.dialog.text, screen.dialog.gameObject.activeSelf));
		Assert.DoesNotContain(log, m => m.Contains("'TutorialScreen(Clone)' is inactive"));
		// 150 frames at 1/60 s is 2.5 s; the dialog must be hidden by then.
		EngineHost.RunFrames(150);
		Assert.False(screen.dialog.gameObject.activeSelf);
		// Turning off cube placing with the left mouse button disables the build mode input axis
		// in the input mask.
		Run<PlayMaker.Tutorial.ToggleFunctionalityNodeInputParameters>(screen.stateMachine, PlayMaker.Tutorial.ToggleFunctionalityNodeType.CanPlaceCubesWithLMB, false);
		Assert.False(((InputMaskState)Get<IInputMask>()).IsEnabled(InputMask.UserInputCategory.BuildModeInputAxis, 0));
		// The tutorial's analytic event is logged as a FlagChanged flag.
		Run<PlayMaker.Tutorial.SendAnalyticEventNodeInputParameters>(screen.stateMachine, "FirstCubePlaced");
		Assert.Contains("[Analytics] event: FlagChanged, On, FirstCubePlaced", log);
	}

	[Fact]
	public void TutorialFsmRequestsSaveAndLoadTheStageResetTheRobotAndCompleteTheTutorial()
	{
		TutorialScreenBase screen;
		var tutorial = Tutorial(out screen);
		int saved = 0;
		// Op 94 keeps the saved stage and op 93 returns it, so saving 3 then reading gives 3.
		ws.On(94, r => { saved = (int)r.Parameters[1]; return new OperationResponse(); });
		ws.On(93, r => Reply((1, saved)));
		ws.On(95, r => Reply((2, 4u)));
		ws.On(96, r => new OperationResponse());
		// Op 97 fails with return code 5, so completing the tutorial first shows the error dialog.
		ws.On(97, r => new OperationResponse { ReturnCode = 5 });
		Assert.NotNull(Run<SaveTutorialStagePlaymakerRequest>(screen.stateMachine, new SaveTutorialStagePlaymakerRequestInputParameters { stage = 3 }));
		Assert.Equal(3, ((GetTutorialStagePlaymakerRequestResult)Run<GetTutorialStagePlaymakerRequest>(screen.stateMachine)).stage);
		Assert.NotNull(Run<ResetTutorialRobotPlaymakerRequest>(screen.stateMachine, new ResetTutorialRobotRequestInputParameters { stage = 3 }));
		Assert.NotNull(Run<ResetTutorialInventoryPlaymakerRequest>(screen.stateMachine));
		Assert.False(Get<BusyService>().IsShown);
		object reloaded = null;
		// Called without stepping frames: the result is still null here and arrives after one
		// frame.
		screen.stateMachine.RunAction(typeof(ReloadTutorialRobotPlaymakerRequest), new object[0], r => reloaded = r);
		Assert.Null(reloaded);
		EngineHost.RunFrame();
		Assert.NotNull(reloaded);
		Assert.True((bool)Run<PlayMaker.Tutorial.CanProceedTutorialRequest>(screen.stateMachine));
		Run<PlayMaker.Tutorial.CompleteTutorialNodeInputParameters>(screen.stateMachine);
		GenericErrorDialogue dialog = null;
		// The dialog must be open within the limit of 100 given to RunUntil.
		Assert.True(EngineHost.RunUntil(() => (dialog = UnityEngine.Object.FindObjectOfType<GenericErrorDialogue>()) != null && dialog.isOpen, 100));
		Assert.Equal(("Tutorial", "The server did not answer the tutorial.", "Retry"), (dialog.Shown.GetTitle(), dialog.Shown.GetMessage(), dialog.Shown.GetConfirmLabel()));
		ws.On(97, r => new OperationResponse());
		// Retrying with the succeeding op 97 completes the tutorial, after which it can no longer
		// proceed.
		dialog.Shown.GetConfirmAction()();
		EngineHost.RunFrames(3);
		Assert.True(tutorial.IsCompleted() && !tutorial.CanProceed());
		// A failing stage read logs a message that starts with the TutorialException name.
		ws.On(93, r => new OperationResponse { ReturnCode = 5 });
		Run<GetTutorialStagePlaymakerRequest>(screen.stateMachine);
		Assert.Contains(log, m => m.StartsWith(nameof(TutorialControllerBase.TutorialException)));
	}
}

// Screens whose services load from the server as the main context starts: each test sets what the server answers, then
// starts the program.
public class ScreenStartupTests : IDisposable
{
	/// <summary>
	/// Handlers are cleared by Server.ResetAll in the constructor, so each test's start-up sees
	/// only its own replies.
	/// </summary>
	readonly Server ws = Server.Get("webservices");

	public ScreenStartupTests()
	{
		// Each test loads its own main scene, so the engine host is reset first.
		EngineHost.Reset();
		Server.ResetAll();
		// Crates and inventory cached by an earlier test would otherwise be used instead of this
		// test's server replies.
		FriendListState.CachedInventory = null;
		FriendListState.CachedCrates = null;
	}

	// The crates and inventory a test had fetched are not left cached for the next class's start-up.
	public void Dispose() { FriendListState.CachedInventory = null; FriendListState.CachedCrates = null; }

	/// <summary>
	/// Copies each (key, value) pair into Parameters; a repeated key keeps its last value.
	/// </summary>
	static OperationResponse Reply(params (byte key, object value)[] parameters)
	{
		var response = new OperationResponse();
		foreach (var p in parameters) response.Parameters[p.key] = p.value;
		return response;
	}

	[Fact]
	public void StartUpShowsTheNewLeagueBadgeForItsSlotAndGoesOnToTheGarageOnceThePlayerClicksIt()
	{
		// BatchLog stays false while the badge waits for its click and turns true only after it,
		// which the checks below use.
		Utility.Console.BatchLog = false;
		// Op 61 returns an active, highlighted reward for slot 3 as a hashtable.
		MainCompositionRoot root = MainScene.Load(server => server.On(61, r => Reply((69, new Hashtable { { "active", true }, { "slot", 3 }, { "highlighted", true } }))));
		var screen = root.container.Build<Svelto.Context.UnityContext>().GetComponentInChildren<LeagueRewardBadgeUnlockScreen>(true);
		Assert.True(EngineHost.RunUntil(screen.IsActive, 200));
		Assert.Equal(3, screen.shownSlot);
		// Sixty frames pass without the click; start-up must not go on to set BatchLog by itself.
		EngineHost.RunFrames(60);
		Assert.False(Utility.Console.BatchLog);
		UICamera.Click(screen.gameObject);
		Assert.True(EngineHost.RunUntil(() => Utility.Console.BatchLog, 200));
		// The click closes the badge screen and the garage opens.
		Assert.True(!screen.IsActive() && root.screens.IsScreenActive(GuiScreens.Garage));
	}

	[Fact]
	public void ChatFilterListsThePlayersChannelsLoadedAtStartUp()
	{
		// Op 173 sends channel names in parameter 2 and each channel's privacy at the same index
		// in parameter 3.
		var view = MainContextFixture.Start(server => server.On(173, r => Reply((2, new[] { "general", "Bolts" }), (3, new[] { (int)ChannelPrivacy.Public, (int)ChannelPrivacy.Private })))).container.Build<Svelto.Context.UnityContext>().GetComponentInChildren<ChatFilterView>(true);
		// "Add channel..." comes first, and private channels get a " (private)" suffix.
		Assert.Equal(new[] { "Add channel...", "general", "Bolts (private)" }, view.popupList.items);
		view.popupList.value = "general";
		// Selecting "Add channel..." leaves that value selected.
		view.popupList.value = "Add channel...";
		Assert.Equal("Add channel...", view.popupList.value);
	}

	[Fact]
	public void ItemSpritesComeFromTheActivableCubeTypesWithTheLaserSpritesSetApart()
	{
		var sprites = MainContextFixture.Start().container.Build<ItemSpriteNameProvider>();
		// Sprite names come from category and size: a medium rocket maps to "rocket", laser names
		// carry the size, and a small rocket maps to null.
		Assert.Equal("rocket", sprites.GetSpriteNameForItem(new ItemDescriptorImpl(ItemCategory.RocketLauncher, ItemSize.Medium)));
		Assert.Equal("Laser_Small", sprites.GetSpriteNameForCode(EntityDescriptorFactory.GetItemId(ItemCategory.LaserCannon, ItemSize.Small)));
		Assert.Equal("Laser_Mega", sprites.GetSpriteName(ItemCategory.LaserCannon, ItemSize.Mega));
		Assert.Null(sprites.GetSpriteName(ItemCategory.RocketLauncher, ItemSize.Small));
	}

	// The main scene started for a player with crates waiting: a daily crate "a" with unique cubes 1 and 2 and premium
	// cube 3, then a crate "b"; the start-up fetches them and opens the crate screen.
	static MainCompositionRoot OpenCrateScreen(Server ws, out SalvageCrateScreenPresenter crates, out OpenSalvageCrateDisplay display)
	{
		var stream = new System.IO.MemoryStream();
		var writer = new System.IO.BinaryWriter(stream);
		// Crate count first, then the same record for each id.
		writer.Write(2);
		foreach (string id in new[] { "a", "b" })
		{
			writer.Write(id); writer.Write(1); writer.Write((byte)Loot.CrateSource.DailyLogin);
			writer.Write(2); writer.Write("daily"); writer.Write("4"); writer.Write(false);
			// Two rare cubes, ids 1 and 2, with quantities 10 and 20; the crate screen later shows
			// "10 Laser Cannon (Rare)" for index 0.
			writer.Write(2); foreach (uint cube in new uint[] { 1, 2 }) { writer.Write(cube); writer.Write(cube * 10); writer.Write((byte)Loot.CubeRarity.Rare); }
			// One epic cube, id 3, quantity 5; the screen reports it as cube index 2.
			writer.Write(1); writer.Write(3u); writer.Write(5u); writer.Write((byte)Loot.CubeRarity.Epic);
		}
		MainCompositionRoot root = MainScene.Load();
		// Registered after Load returns and still expected to answer, so the crate fetch is served
		// during the frames run below.
		ws.On(78, r => Reply((84, stream.ToArray())));
		ws.On(80, r => new OperationResponse());
		display = root.container.Build<Svelto.Context.UnityContext>().GetComponentInChildren<OpenSalvageCrateDisplay>(true);
		crates = root.container.Build<SalvageCrateScreenPresenter>();
		Assert.True(EngineHost.RunUntil(() => root.screens.IsScreenActive(GuiScreens.OpenSalvageCrateScreen), 100));
		return root;
	}

	/// <summary>
	/// Steps no frames: returns only a result the callback has already set, else null.
	/// </summary>
	static object Run<T>(OpenSalvageCrateDisplay display, params object[] inputs)
	{
		object results = null;
		display.stateMachine.RunAction(typeof(T), inputs, r => results = r);
		return results;
	}

	[Fact]
	public void CratesAreFetchedAndTheCrateScreenAnswersItsFsmWithPremiumCubeStatsForPremiumPlayersOnly()
	{
		SalvageCrateScreenPresenter crates;
		OpenSalvageCrateDisplay display;
		MainCompositionRoot root = OpenCrateScreen(ws, out crates, out display);
		Assert.True(root.screens.IsScreenActive(GuiScreens.OpenSalvageCrateScreen) && crates.IsActive());
		// Cube index 2 is the epic cube with quantity 5.
		Assert.Equal(5u, ((GetCubeQuantityRequestResult)Run<GetCubeQuantityRequest>(display, new GetCubeQuantityRequestInputParameters { CubeIndex = 2 })).quantity);
		Assert.Equal("Rocket Launcher", ((GetCubeNameRequestResult)Run<GetCubeNameRequest>(display, new GetCubeNameRequestInputParameters { CubeIndex = 1 })).name);
		Assert.Equal(Loot.CubeRarity.Epic, ((GetCubeRarityRequestResult)Run<GetCubeRarityRequest>(display, new GetCubeRarityRequestInputParameters { CubeIndex = 2 })).rarity);
		// Both crates are still waiting.
		Assert.Equal(2, ((HasMoreCratesLeftRequestReturn)Run<HasMoreCratesLeftRequest>(display)).crates);
		Assert.False(((GetPlayerIsPremiumRequestResult)Run<GetPlayerIsPremiumRequest>(display)).isPremium);
		// Non-premium: the buy premium prompt shows, and the hint below leaves out stats.
		Assert.True(display.buyPremiumShown);
		Run<ShowPopupNodeCommandParameters>(display, 2, true, display.gameObject);
		Assert.True(display.hintShown && !display.hintShowsStats);
		// After a purchase the premium query turns true, the prompt hides and the hint includes
		// the cube's stats.
		root.container.Build<PremiumPurchaseHandler>().OnPremiumPurchaseSuccess(TimeSpan.FromDays(30));
		Assert.True(((GetPlayerIsPremiumRequestResult)Run<GetPlayerIsPremiumRequest>(display)).isPremium);
		Assert.False(display.buyPremiumShown);
		Run<ShowPopupNodeCommandParameters>(display, 2, true, display.gameObject);
		Assert.Equal(("strCubeBlock", true), (display.hintCube.nameStrKey, display.hintShowsStats));
	}

	[Fact]
	public void CrateFsmCommandsSpawnTheCubesDriveThePanelsAndAdvanceToTheNextCrateUntilTheScreenCloses()
	{
		SalvageCrateScreenPresenter crates;
		OpenSalvageCrateDisplay display;
		MainCompositionRoot root = OpenCrateScreen(ws, out crates, out display);
		// Spawns the cubes for set 0; index 2 is expected at x = 2.
		Run<GenerateNextSetOfGameObjectsCommandParameters>(display, 0);
		var cubes = ((GetCubeGameObjectsRequestReturnResult)Run<GetCubeGameObjectsRequest>(display)).cubeGameObjects;
		Assert.Equal(new Vector3(2, 0, 0), ((GameObject)cubes.GetValue(2)).transform.position);
		Run<ToggleSidePanelNodeCommandParameters>(display, true);
		Run<ToggleAwardPanelNodeCommandParameters>(display, true);
		Run<UpdateNumCratesRemainingLabelNodeInputParameters>(display, 7);
		Assert.Equal((true, true, "4", 7), (display.cubeListShown, display.awardPanelShown, display.crateInfo, display.cratesRemaining));
		Run<ToggleLoadingUICommandInputParameters>(display, true);
		Assert.Equal("Opening the crate...", GameObject.Find("CubePopupWaiting_UI").GetComponent<GenericLoadingScreen>().text);
		var sparks = new HutongGames.PlayMaker.FsmGameObject();
		Run<CreateGameObjectWithInjectCommandParameters>(display, "Block", sparks, Vector3.one, Quaternion.identity);
		Run<PlayAudioEventNodeCommandParameters>(display, "CrateOpen", Fabric.EventAction.PlaySound);
		Assert.Equal(Vector3.one, sparks.Value.transform.position);
		Assert.Contains(Fabric.EventManager.Instance.Posted, p => p.name == "CrateOpen");
		// Advancing sends op 80 naming crate "a" in parameter 84, and one crate is left
		// afterwards.
		Run<AdvanceToNextCrateNodeCommandParameters>(display);
		EngineHost.RunFrames(3);
		Assert.Equal("a", ws.Received.FindLast(r => r.OperationCode == 80).Parameters[84]);
		Assert.Equal(1, ((GetNumCratesRemainingRequestResult)Run<GetNumCratesRemainingRequest>(display)).crates);
		Assert.True(((CanProceedToNextCrateRequestReturn)Run<CanProceedToNextCrateRequest>(display)).canProceed);
		// Finishing leads to the garage, and the spawned cubes are destroyed, so the destroyed
		// object tests false.
		Run<FinishedReachedStateNodeInputParameters>(display);
		EngineHost.RunFrame();
		Assert.True(EngineHost.RunUntil(() => root.screens.IsScreenActive(GuiScreens.Garage), 100));
		Assert.False(crates.IsActive() || (GameObject)cubes.GetValue(0));
	}

	[Fact]
	public void PremiumClockAnnouncesTheCratesPremiumCubesOnceAndEachTickShowsTheNextWaitingNotification()
	{
		SalvageCrateScreenPresenter crates;
		OpenSalvageCrateDisplay display;
		var notifications = OpenCrateScreen(ws, out crates, out display).container.Build<NotificationQueues>();
		// Cubes 0 and 2 are received.
		Run<ReceiveSingleCubeNodeInputParameters>(display, 0);
		Run<ReceiveSingleCubeNodeInputParameters>(display, 2);
		// Two ShowNext calls still reveal only one notification; the second appears only after
		// frames pass.
		notifications.ShowNext("ENGINE_NOTIFICATIONS_QUEUE");
		notifications.ShowNext("ENGINE_NOTIFICATIONS_QUEUE");
		Assert.Equal(new[] { "10 Laser Cannon (Rare)" }, display.revealedCubes);
		EngineHost.RunFrames(61);
		Assert.Equal(new[] { "10 Laser Cannon (Rare)", "5 Light Cube (Epic)" }, display.revealedCubes);
		// With both revealed, more frames show nothing new.
		EngineHost.RunFrames(122);
		Assert.Equal(new[] { "10 Laser Cannon (Rare)", "5 Light Cube (Epic)" }, display.revealedCubes);
	}

	[Fact]
	public void PremiumTimeAndQuittingSyncTheCommandLogOnTheCrateScreensFsm()
	{
		OpenSalvageCrateDisplay display;
		var root = OpenCrateScreen(ws, out _, out display);
		PlayMakerFSM fsm = display.stateMachine;
		fsm.ActiveStateName = "Idle";
		// Each SyncCommandLog event flips between Idle and Synced, so both the purchase and the
		// quit must send exactly one.
		fsm.Transitions[("Idle", "Command:SyncCommandLog")] = "Synced";
		fsm.Transitions[("Synced", "Command:SyncCommandLog")] = "Idle";
		root.container.Build<PremiumPurchaseHandler>().OnPremiumPurchaseSuccess(TimeSpan.FromDays(30));
		Assert.Equal("Synced", fsm.ActiveStateName);
		Application.Quit();
		Assert.Equal("Idle", fsm.ActiveStateName);
		// Nothing in the fragment sets an FSM bool; the test sets one as game code would.
		root.container.Build<PlayMakerFsmRegistry>().SetBoolVariable("premium", true);
		Assert.True(fsm.FsmVariables.GetFsmBool("premium").Value);
	}

	[Fact]
	public void ReviewPopupShowsAtTheSessionTheServerNamesWhileSteamRunsAndOpensTheReviewPage()
	{
		MainCompositionRoot root = MainContextFixture.Start(server =>
		{
			// Op 153 gives the session data that the review prompt reads; op 86 answers true.
			server.On(153, r => Reply((1, 0f), (2, 1u), (3, 0f), (4, 0f), (5, 1u), (6, DateTime.UtcNow.ToFileTimeUtc())));
			server.On(86, r => Reply((1, true)));
		});
		var review = root.container.Build<ReviewPromptController>();
		var view = root.container.Build<Svelto.Context.UnityContext>().GetComponentInChildren<ReviewRequestView>(true);
		// Before a Steam user is set, the popup is refused.
		Assert.False(review.TryShowReviewPopup());
		// SteamService keeps a private static instance; clearing it keeps one built before the
		// user was set from being reused.
		FieldInfo steam = typeof(SteamService).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic);
		SteamAPI.HostLoggedOnUser = 76561198000000042;
		steam.SetValue(null, null);
		// This class captures no log of its own, so this test keeps a local one.
		var log = new List<string>();
		Application.LogCallback onLog = (message, stackTrace, type) => log.Add(message);
		Application.logMessageReceived += onLog;
		try
		{
			Assert.True(review.TryShowReviewPopup() && review.IsReviewOpen());
			view.OnButtonClicked(ButtonType.Confirm);
			// Confirming opens the Steam overlay at the looked-up page.
			Assert.Equal(StringLookup.Get(-1237778004), SteamFriends.OverlayPage);
			Assert.Contains("[Analytics] event: ReviewPrompt, Accepted", log);
			// After accepting, the review, its view and any generic popup are all closed.
			Assert.False(review.IsReviewOpen() || view.gameObject.activeSelf || root.screens.IsScreenActive(GuiScreens.GenericPopUp));
		}
		finally
		{
			// Restores Steam host state and clears the instance again so later tests do not see
			// this user.
			Application.logMessageReceived -= onLog;
			SteamAPI.HostCloseOverlay();
			SteamAPI.HostLoggedOnUser = 0;
			steam.SetValue(null, null);
		}
	}
}
