using System;
using System.Collections.Generic;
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
}
