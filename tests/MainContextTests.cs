/*
 * Runs checks against the main context the fixture starts once and shares, building each service
 * from its container through Get, so changes to shared settings such as FixedDeltaTime are set
 * back before a test ends. SessionCheckTests and StartupTests load their own main scene after
 * resetting the engine host, because what they check happens only while a context starts. Web
 * service answers are set per operation code with On, frames are run through EngineHost, and the
 * end of start-up is read from Utility.Console.BatchLog turning true.
 */
using System;
using IEnumerator = System.Collections.IEnumerator;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using ExitGames.Client.Photon;
using GameServer;
using Steamworks;
using Svelto.Factories;
using Svelto.Tasks;
using UnityEngine;
using Xunit;

public class MainContextTests : IClassFixture<MainContextFixture>
{
	readonly MainCompositionRoot root;

	public MainContextTests(MainContextFixture fixture) { root = fixture.root; }

	T Get<T>() { return root.container.Build<T>(); }

	[Fact]
	public void PremiumTimeListenersHearAConfirmedPremiumPurchaseUntilRemoved()
	{
		var heard = new List<TimeSpan>();
		Action<TimeSpan> listener = heard.Add;
		Get<TimeSubscriptionService>().AddTimeListener(listener);
		Get<PremiumPurchaseHandler>().OnPremiumPurchaseSuccess(TimeSpan.FromDays(30));
		// Removed before the second purchase, so only the 30 days are heard.
		Get<TimeSubscriptionService>().RemoveTimeListener(listener);
		Get<PremiumPurchaseHandler>().OnPremiumPurchaseSuccess(TimeSpan.FromDays(1));
		Assert.Equal(new[] { TimeSpan.FromDays(30) }, heard);
	}

	[Fact]
	public void TimeSyncListenerKeepsTheLatestTimesItIsSent()
	{
		Get<ServerClock>().OnServerTime(100);
		// Only the latest server time, 160, is kept.
		Get<ServerClock>().OnServerTime(160);
		Get<MatchClock>().OnMatchTime(42);
		Get<HealthService>().OnSyncTime(7);
		Get<ServerClock>().OnSessionKey("k1");
		var times = Get<TimeSyncListener>();
		times.GetMatchTime(out uint match);
		times.GetSyncTime(out uint sync);
		times.GetSessionKey(out string key);
		Assert.Equal((160u, 42u, 7u, "k1"), (times.GetCurrentTime(), match, sync, key));
	}

	[Fact]
	public void TheTaskRunnerTakesTheRoutinesItRunsFromTheProgramsPoolAndGivesThemBack()
	{
		// Adds 1, waits a frame, then adds 2.
		IEnumerator Steps(List<int> log) { log.Add(1); yield return null; log.Add(2); }
		var pool = (PausableTaskPool)TaskRunner.Instance.taskPool;
		for (int i = 0; i < 100; i++) pool.Rent(); // takes the routines the start-up gave back
		// With the pool emptied, this routine is the only one the test controls.
		ITaskRoutine routine = pool.Rent();
		routine.SetEnumerator(Steps(new List<int>())).Start();
		// Three frames let it finish and go back to the pool.
		EngineHost.RunFrames(3);
		var steps = new List<int>();
		// Run takes a routine from the pool, the one just given back, so the next Rent returns a
		// different one.
		TaskRunner.Instance.Run(Steps(steps));
		Assert.NotSame(routine, pool.Rent());
		EngineHost.RunFrames(3);
		Assert.Equal(new[] { 1, 2 }, steps);
		// Once Run's routine finishes it is given back and rented again.
		Assert.Same(routine, pool.Rent());
	}

	[Fact]
	public void BattleEntryGivesTheGameServerSessionAndItsHash()
	{
		// Code 10 with no players, room "room", id 42 and map "map".
		Server.Get("social").Push(new EventData { Code = 10, Parameters = new Dictionary<byte, object> { { 5, new Hashtable[0] }, { 6, "room" }, { 7, 42 }, { 8, "map" }, { 1, 0 }, { 23, new Hashtable() }, { 9, new byte[0] }, { 10, new byte[0] } } });
		EngineHost.RunFrame();
		var session = Get<ServerSessionInfo>();
		// Token, port and address come from keys 6, 7 and 8.
		Assert.Equal(("room", 42, "map"), (session.GetSessionToken(), session.GetPort(), session.GetServerAddress()));
		// The hash is MD5 of token, port and address joined, "room42map", as upper-case hex.
		Assert.Equal(Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("room42map"))), session.ComputeHash());
	}

	[Fact]
	public void EachPendingPurchaseIsRetriedUntilConfirmedAndGivesItsPremiumTime()
	{
		int asked = 0;
		var purchase = new Hashtable { ["type"] = (int)ShopItemType.Premium, ["premiumSeconds"] = 86400 };
		// Odd requests are refused with code 1 and even ones answer one premium purchase of 86400
		// seconds, so each purchase takes two requests.
		Server.Get("webservices").On(192, r => ++asked % 2 == 1 ? new OperationResponse { ReturnCode = 1, DebugMessage = "busy" } : new OperationResponse { Parameters = { [1] = new[] { purchase } } });
		var premium = new List<TimeSpan>();
		Get<TimeSubscriptionService>().AddTimeListener(time => premium.Add(time));
		// One second per fixed step, so retries come within a few frames.
		EngineHost.FixedDeltaTime = 1f;
		foreach (int purchases in new[] { 1, 2 })
		{
			// Each pass turns retrying on and waits up to 30 frames for that pass's premium time.
			Get<PurchaseRetryTicker>().SetRetrying(true);
			Assert.True(EngineHost.RunUntil(() => premium.Count == purchases, 30));
			EngineHost.RunFrame();
			Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<GenericLoadingScreen>(), screen => screen.gameObject.activeSelf);
		}
		// Set back because the context is shared with the other tests.
		EngineHost.FixedDeltaTime = 1f / 60f;
		// Two passes of a refusal and an answer give 4 requests; 86400 seconds is one day.
		Assert.Equal((4, TimeSpan.FromDays(1)), (asked, premium[1]));
	}
}

// The session check runs once, as its main context starts: this class starts its own.
public class SessionCheckTests
{
	[Fact]
	public void InvalidSessionIsReportedAndTheSessionRestartedOnConfirmWithItsOwnEventHandlers()
	{
		EngineHost.Reset();
		ErrorDialogueService.ResetPendingActions();
		// Operation 190 answers key 1 false, which the start-up reports as an expired session.
		MainCompositionRoot checking = MainScene.Load(server => server.On(190, r => new OperationResponse { Parameters = { [1] = false } }));
		GenericErrorDialogue dialog = null;
		Assert.True(EngineHost.RunUntil(() => (dialog = UnityEngine.Object.FindObjectOfType<GenericErrorDialogue>()) != null && dialog.isOpen, 100));
		Assert.Equal("Session expired", dialog.Shown.GetTitle());
		var told = new List<string>();
		((ClanMemberJoinedHandler)EventHandlerBindings.Bound(typeof(ClanMemberJoinedEvent))).AddObserver(new Provider(), (members, joined) => told.Add("first"), null);
		// Confirming restarts the session with a new main context.
		dialog.Shown.GetConfirmAction()();
		EngineHost.RunFrame();
		// The old context shows its loading screen while the new one starts.
		Assert.True(checking.container.Build<InventoryModel>().loadingShown);
		Assert.NotSame(checking, MainCompositionRoot.current);
		((ClanMemberJoinedHandler)EventHandlerBindings.Bound(typeof(ClanMemberJoinedEvent))).AddObserver(new Provider(), (members, joined) => told.Add("second"), null);
		// Code 24 is a clan member joining; only the handler bound by the new context hears it.
		Server.Get("social").Push(new EventData { Code = 24, Parameters = { { 1, "Cid" }, { 35, new[] { "Cid" } }, { 36, new[] { 0 } }, { 37, new int[1] }, { 38, new bool[1] }, { 39, new[] { true } } } });
		EngineHost.RunFrame();
		Assert.Equal(new[] { "second" }, told);
		MainCompositionRoot restarted = MainCompositionRoot.current;
		// The restarted context finishes its setup within 100 frames.
		Assert.True(EngineHost.RunUntil(() => restarted.container.Build<PlayerSetupController>().finished, 100));
		var scene = restarted.container.Build<Svelto.Context.UnityContext>();
		Assert.NotNull(scene.GetComponentInChildren<Mothership.RobotShopModelView>(true).OnCloseRequestedEvent);
		// At 800 by 500 the friend screen's full content stays hidden.
		restarted.container.Build<FriendScreenController>().OnScreenSizeChanged(800, 500);
		Assert.False(scene.GetComponentInChildren<Mothership.FriendScreen>(true).fullContent.activeSelf);
	}
}

// The main scene as the example loads it after login, with the server's answers for a player with nothing waiting.
public class StartupTests
{
	[Fact]
	public void StartupSequenceRunsInOrderToTheStartScreen()
	{
		EngineHost.Reset();
		// Cleared so the start-up asks the server for crates.
		FriendListState.CachedCrates = null;
		// Turns true when start-up ends; RunUntil waits on it.
		Utility.Console.BatchLog = false;
		var log = new List<string>();
		Application.LogCallback record = (message, trace, type) => log.Add(message);
		Application.logMessageReceived += record;
		MainCompositionRoot root = MainScene.Load();
		bool finished = EngineHost.RunUntil(() => Utility.Console.BatchLog, 100);
		Application.logMessageReceived -= record;
		var steps = new[] { "HUD activated", "Checking for a review request", "Start-up rewards done; showing the start screen", "Start-up finished" };
		Assert.True(finished);
		// The four steps are logged in this order; other log lines are filtered out.
		Assert.Equal(steps, log.FindAll(message => Array.IndexOf(steps, message) >= 0));
		Assert.Equal("Garage 1", root.container.Build<PlayerCharacterService>().robot.name);
		Assert.True(root.container.Build<PlayerSetupController>().finished);
		Assert.False(root.container.Build<BusyService>().IsShown || root.container.Build<HudManager>().loading);
		// Start-up asks for operation 192, the pending purchases.
		Assert.Contains(Server.Get("webservices").Received, request => request.OperationCode == 192);
		Assert.True(root.screens.IsScreenActive(GuiScreens.Garage));
	}

	// Loads the main scene, as in a new run, with the server refusing operation's requests (those without parameter 1), and
	// runs frames until the refusal's error dialog is open; retry lets the server answer and clicks the dialog's Retry.
	static GenericErrorDialogue Refuse(byte operation, out Action retry)
	{
		EngineHost.Reset();
		Server.ResetAll();
		ErrorDialogueService.ResetPendingActions();
		new CubeDataRequest().ClearCache();
		Utility.Console.BatchLog = false;
		bool refusing = true;
		Func<OperationRequest, OperationResponse> answer = null;
		// On's result is kept in answer, and the refusing lambda falls through to it once refusing
		// is off or the request carries key 1.
		MainScene.Load(server => answer = server.On(operation, r => refusing && !r.Parameters.ContainsKey(1) ? new OperationResponse { ReturnCode = 1, DebugMessage = "busy" } : answer(r)));
		GenericErrorDialogue dialog = null;
		Assert.True(EngineHost.RunUntil(() => (dialog = UnityEngine.Object.FindObjectOfType<GenericErrorDialogue>()) != null && dialog.isOpen, 100));
		// Refusing is turned off before the click, so the request the Retry sends is answered.
		retry = () => { refusing = false; dialog.Shown.GetConfirmAction()(); };
		return dialog;
	}

	// A start-up request the server refuses (after the request's own retries) shows one service error dialog and the
	// start-up waits; the dialog's Retry, once the server answers, lets the start-up go on to its end.
	[Theory]
	[InlineData(78, 1)]
	[InlineData(47, 4)]
	[InlineData(51, 4)]
	public void RefusedStartupRequestWaitsForItsDialogsRetry(byte operation, int sends)
	{
		FriendListState.CachedCrates = null;
		// Cleared so these requests go to the server rather than a cache.
		FriendListState.CachedWeaponStats = null;
		GenericErrorDialogue dialog = Refuse(operation, out Action retry);
		// Ten more frames show the start-up still waiting on the open dialog.
		EngineHost.RunFrames(10);
		Assert.False(Utility.Console.BatchLog);
		// Operation 78 is sent once before its dialog; 47 and 51 are sent four times.
		Assert.Equal(sends, Server.Get("webservices").Received.FindAll(r => r.OperationCode == operation && !r.Parameters.ContainsKey(1)).Count);
		retry();
		Assert.True(EngineHost.RunUntil(() => Utility.Console.BatchLog, 100));
		Assert.False(dialog.isOpen);
	}

	// The server's cube data refused at start-up: its dialog's Retry asks the server again, and the cube types and the item
	// sprites named from them load.
	[Fact]
	public void RefusedCubeDataIsAskedAgainOnRetryAndTheCubeTypesLoad()
	{
		Refuse(48, out Action retry);
		retry();
		EngineHost.RunFrames(5);
		// One refused request and the one the Retry sends.
		Assert.Equal(2, Server.Get("webservices").Received.FindAll(r => r.OperationCode == 48).Count);
		// Cube type 1 loads with health 500 and a medium rocket launcher gets the "rocket" sprite.
		Assert.Equal(500, MainCompositionRoot.current.container.Build<ICubeTypeRepository>().GetCubeHealthById(1));
		Assert.Equal("rocket", MainCompositionRoot.current.container.Build<ItemSpriteNameProvider>().GetSpriteNameForItem(new ItemDescriptorImpl(ItemCategory.RocketLauncher, ItemSize.Medium)));
	}

	// The last battle earned experience: the start-up shows its screen and goes on once a key is pressed.
	[Fact]
	public void BattleExperienceScreenHoldsTheStartupUntilAKeyIsPressed()
	{
		EngineHost.Reset();
		Utility.Console.BatchLog = false;
		// Operation 53 answers every listed key with zero but key 58.
		MainCompositionRoot root = MainScene.Load(server => server.On(53, r => new OperationResponse { Parameters = { [50] = 0, [54] = 0, [55] = 0, [56] = 0, [57] = 0, [58] = 120, [59] = 0, [61] = 0 } }));
		Assert.True(EngineHost.RunUntil(() => root.screens.IsScreenActive(GuiScreens.BattleExperienceScreen), 100));
		EngineHost.RunFrames(10);
		Assert.False(Utility.Console.BatchLog);
		EngineHost.SetKey(KeyCode.Escape, true);
		Assert.True(EngineHost.RunUntil(() => Utility.Console.BatchLog, 100));
		// Released once the start-up has finished.
		EngineHost.SetKey(KeyCode.Escape, false);
	}

	[Fact]
	public void SteamLoginRewardsAreShownThenThePostLoginSequenceLoadsThemAndGoesToTheGarage()
	{
		EngineHost.Reset();
		FriendListState.CachedCrates = null;
		Utility.Console.BatchLog = false;
		FieldInfo steam = typeof(SteamService).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic);
		SteamAPI.HostLoggedOnUser = 76561198000000042;
		// Same Steam setup as LoginTests.WithSteam, written out here.
		steam.SetValue(null, null);
		try
		{
			var ws = Server.Get("webservices");
			// Operation 191 answers rewards: "wins" under key 2, a bundle of 1 under key 3, no
			// strings under key 4.
			ws.On(191, r => new OperationResponse { Parameters = { [2] = new Dictionary<string, object> { ["wins"] = 2 }, [3] = new Dictionary<string, object> { ["bundle"] = 1 }, [4] = new string[0] } });
			MainCompositionRoot root = MainScene.Load();
			// Set after Load but before any frame; inventory key "00000001" with 3 is read back as
			// three cubes of type 1.
			ws.On(51, r => new OperationResponse { Parameters = { [61] = new Hashtable { ["00000001"] = 3u } } });
			Assert.True(EngineHost.RunUntil(() => root.screens.IsScreenActive(GuiScreens.BundleAwardDialog), 50));
			ResultsDialog dialog = root.container.Build<ResultsScreenController>().Dialog;
			// The award dialog shows the "wins" entry.
			Assert.Equal("wins", dialog.text.text.Trim());
			// Submitting lets the post-login sequence load the rewards and go to the garage.
			UICamera.Click(dialog.Submit.gameObject);
			Assert.True(EngineHost.RunUntil(() => Utility.Console.BatchLog, 100));
			Assert.Equal(1, root.container.Build<ProfileService2>().rewards["bundle"]);
			Assert.Equal(3u, root.container.Build<CubeInventory>().GetCubeCount(new CubeTypeID(1)));
			Assert.True(root.screens.IsScreenActive(GuiScreens.Garage) && root.container.Build<PremiumPurchaseHandler>().HasTransferred());
		}
		finally
		{
			// Restored in finally, as WithSteam does, so later tests do not see Steam running.
			SteamAPI.HostLoggedOnUser = 0;
			steam.SetValue(null, null);
		}
	}
}
