using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using ExitGames.Client.Photon;
using GameServer;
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
		Get<TimeSubscriptionService>().RemoveTimeListener(listener);
		Get<PremiumPurchaseHandler>().OnPremiumPurchaseSuccess(TimeSpan.FromDays(1));
		Assert.Equal(new[] { TimeSpan.FromDays(30) }, heard);
	}

	[Fact]
	public void TimeSyncListenerKeepsTheLatestTimesItIsSent()
	{
		Get<dmn>().OnServerTime(100);
		Get<dmn>().OnServerTime(160);
		Get<avf>().OnMatchTime(42);
		Get<HealthService>().OnSyncTime(7);
		Get<dmn>().OnSessionKey("k1");
		var times = Get<TimeSyncListener>();
		times.GetMatchTime(out uint match);
		times.GetSyncTime(out uint sync);
		times.GetSessionKey(out string key);
		Assert.Equal((160u, 42u, 7u, "k1"), (times.GetCurrentTime(), match, sync, key));
	}

	[Fact]
	public void CommandLogIsSyncedToTheFsmsOnPremiumTimeAndOnQuit()
	{
		var fsm = new GameObject().AddComponent<PlayMakerFSM>();
		fsm.ActiveStateName = "Idle";
		fsm.Transitions[("Idle", "Command:SyncCommandLog")] = "Synced";
		fsm.Transitions[("Synced", "Command:SyncCommandLog")] = "Idle";
		Get<PlayMakerFsmRegistry>().Register(fsm, null);
		Get<PremiumPurchaseHandler>().OnPremiumPurchaseSuccess(TimeSpan.FromDays(30));
		Assert.Equal("Synced", fsm.ActiveStateName);
		EngineHost.RunFrame();
		Application.Quit();
		Get<PlayMakerFsmRegistry>().Unregister(fsm);
		Assert.Equal("Idle", fsm.ActiveStateName);
	}

	[Fact]
	public void BattleEntryGivesTheGameServerSessionAndItsHash()
	{
		Server.Get("social").Push(new EventData { Code = 10, Parameters = new Dictionary<byte, object> { { 5, new Hashtable[0] }, { 6, "room" }, { 7, 42 }, { 8, "map" }, { 1, 0 }, { 23, new Hashtable() }, { 9, new byte[0] }, { 10, new byte[0] } } });
		var session = Get<ServerSessionInfo>();
		Assert.Equal(("room", 42, "map"), (session.GetSessionToken(), session.GetPort(), session.GetServerAddress()));
		Assert.Equal(Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("room42map"))), session.ComputeHash());
	}
}

// The session check runs once, as its main context starts: this class starts its own.
public class SessionCheckTests
{
	[Fact]
	public void InvalidSessionIsReportedAndTheSessionRestartedOnConfirm()
	{
		EngineHost.Reset();
		Server.Get("webservices").On(161, r => new OperationResponse { Parameters = { [1] = false } });
		ErrorDialogueService.ResetPendingActions();
		var dialog = new GameObject().AddComponent<GenericErrorDialogue>();
		ErrorDialogueService.SetLoadingScreen(dialog.gameObject);
		new GameObject("MainContext").AddComponent<MainContext>();
		MainCompositionRoot checking = MainCompositionRoot.current;
		EngineHost.RunFrames(3);
		for (int i = 0; i < 5 && dialog.Shown.GetTitle() != "Session expired"; i++)
			dialog.Shown.GetConfirmAction()();
		Assert.Equal("Session expired", dialog.Shown.GetTitle());
		dialog.Shown.GetConfirmAction()();
		EngineHost.RunFrame();
		Assert.True(checking.container.Build<InventoryModel>().loadingShown);
		Assert.NotSame(checking, MainCompositionRoot.current);
		Assert.NotNull(MainCompositionRoot.current);
	}
}
