using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using Fabric;
using GameServer;
using Mothership;
using Network.Events;
using Simulation;
using Simulation.Hardware.Weapons;
using SocialServiceLayer;
using Svelto.Command;
using Svelto.Factories;
using Svelto.Tasks;
using UnityEngine;
using Xunit;

public class CommandTests : IClassFixture<MainContextFixture>
{
	/// <summary>
	/// Shared by every test in the class. Assertions on services built from its container rely on
	/// those being the instances the commands used.
	/// </summary>
	readonly MainCompositionRoot root;
	readonly ICommandBuilder commands;
	readonly Server game = Server.Get("game"), ws = Server.Get("webservices");

	public CommandTests(MainContextFixture fixture)
	{
		// Clearing is needed because assertions index Received[0] and use Single. Requests left
		// over from an earlier test on the same fixture would otherwise shift both.
		game.Received.Clear();
		ws.Received.Clear();
		root = fixture.root;
		commands = root.container.Build<ICommandBuilder>();
	}

	// Runs a frame, in which the game server connection is made and the events raised go, then checks the last event
	// the game server got is of that code and reads its payload into data.
	T Sent<T>(NetworkEvent code, T data) where T : SerializableData
	{
		EngineHost.RunFrame();
		// Only the latest event is checked, so a test that raises several sees the last one here.
		var sent = game.Received[game.Received.Count - 1];
		// As the summary above says, parameter 244 carries the event code as a byte and 245 the
		// serialized payload bytes.
		Assert.Equal((byte)code, sent.Parameters[244]);
		data.Deserialize((byte[])sent.Parameters[245]);
		return data;
	}

	/// <summary>
	/// The cast throws InvalidCastException for a command that does not implement
	/// IInjectableCommand&lt;object&gt;. The method is internal static so that CommandStartupTests
	/// can use it too.
	/// </summary>
	internal static ICommand Inject<T>(T command, object payload) where T : ICommand { return ((IInjectableCommand<object>)command).Inject(payload); }

	[Fact]
	public void ClientPingIsSentWithItsLatency()
	{
		Inject(commands.Build<SetClientPingCommand>(), new ClientPingData { latency = 85 }).Execute();
		Assert.Equal(85, Sent(NetworkEvent.SetClientPing, new ClientPingData()).latency);
		// Besides the payload, the first event carries the latency again as a one-element array
		// under parameter 252.
		Assert.Equal(new[] { 85 }, game.Received[0].Parameters[252]);
	}

	[Fact]
	public void ReadyEffectIsSentForItsPlayer()
	{
		Inject(commands.Build<ActivateReadyEffectCommand>(), new ReadyEffectData { playerId = 4 }).Execute();
		Assert.Equal(4, Sent(NetworkEvent.ActivateReadyEffect, new ReadyEffectData()).playerId);
	}

	[Fact]
	public void RespawnPointIsRequested()
	{
		commands.Build<RequestRespawnCommand>().Execute();
		Sent(NetworkEvent.RequestRespawnPoint, new SerializableData());
		// A respawn request carries no data, so its payload decodes from an empty byte array.
		Assert.Empty((byte[])game.Received[0].Parameters[245]);
	}

	[Fact]
	public void ClockCyclesAreRequestedOnlyWhenTheAttackEarnsThem()
	{
		var attack = new AttackMessage(3, 8, 4, BuildModeType.Recon);
		// With 4 as the third argument, the award expected is 10 clock cycles for player 3 in
		// Recon mode.
		commands.Build<AwardClockCyclesCommand>().Inject(ref attack).Execute();
		var award = Sent(NetworkEvent.AwardClockCyclesRequest, new ClockCyclesAwardData(0, 0f));
		Assert.Equal((3, 10f, BuildModeType.Recon), (award.playerId, award.clockCycles, award.buildModeType));
		attack = new AttackMessage(3, 8, 0, BuildModeType.Recon);
		commands.Build<AwardClockCyclesCommand>().Inject(ref attack).Execute();
		// With 0 as the third argument nothing is sent, so the log still holds only the first
		// award.
		Assert.Single(game.Received);
	}

	[Fact]
	public void HudContextBuildsTheClockCycleAward()
	{
		var attack = new AttackMessage(6, 0, 2, BuildModeType.Spawn);
		// The HUD context's own builder is used here. The message (6, 0, 2, Spawn) is expected to
		// award 2 cycles.
		root.container.Inject(new BuildContextProvider()).BuildAwardClockCyclesCommand().Inject(ref attack).Execute();
		Assert.Equal(2f, Sent(NetworkEvent.AwardClockCyclesRequest, new ClockCyclesAwardData(0, 0f)).clockCycles);
	}

	[Fact]
	public void SentBlueprintEarnsClockCycles()
	{
		Inject(commands.Build<BuildAttackCommand>(), new AttackPayload { playerId = 5, targetId = 1 }).Execute();
		var award = Sent(NetworkEvent.AwardClockCyclesRequest, new ClockCyclesAwardData(0, 0f));
		Assert.Equal((5, 3f, BuildModeType.SendBlueprint), (award.playerId, award.clockCycles, award.buildModeType));
	}

	[Fact]
	public void PairIsAppliedToHealthAndShield()
	{
		var ids = new PairedIdArgs { healthTargetId = 11, shieldTargetId = 12 };
		commands.Build<ApplyPairCommand>().Inject(ref ids).Execute();
		// Both ids are expected as uints, 11 for health and 12 for shield.
		Assert.Equal((11u, 12u), (root.container.Build<HealthService>().targetId, root.container.Build<ShieldService>().targetId));
	}

	[Fact]
	public void BurnGrowsWithTheTimeSinceItStartedOnlyOnBurningTargets()
	{
		var effect = new BurnEffect();
		root.container.Build<BurnRegistry>().effects[3] = effect;
		// A burn started 4 seconds before Time.time is expected to reach progress 2, checked to 3
		// decimal places.
		Inject(commands.Build<ExecuteBurnCommand>(), new BurnCommandData { targetId = 3, startTime = Time.time - 4f }).Execute();
		Assert.Equal(2f, effect.progress, 3);
		// Target 4 has no entry in the registry, so this call only has to complete without
		// throwing.
		Inject(commands.Build<ExecuteBurnCommand>(), new BurnCommandData { targetId = 4 }).Execute();
	}

	[Fact]
	public void PlayerBlinkIsDispatched()
	{
		NetworkPlayerBlinkedData got = default;
		root.container.Build<PlayerBlinkDispatcher>().subscribers += d => got = d;
		Inject(commands.Build<NetworkPlayerBlinkCommand>(), new PlayerBlinkEvent { blinked = true, playerId = 7 }).Execute();
		Assert.Equal((true, 7), (got.blinked, got.playerId));
	}

	[Fact]
	public void ChatTextIsPosted()
	{
		commands.Build<SendMessageCommand>().WithText("gg").Execute();
		Assert.Equal("gg", root.container.Build<ChatLog>().messages.Last());
	}

	[Fact]
	public void ResetClearsTheChat()
	{
		var chat = root.container.Build<ChatLog>();
		chat.messages.Add("hi");
		commands.Build<ResetCommand>().Execute();
		Assert.Empty(chat.messages);
	}

	/// <summary>
	/// Logs 0, 1 and 2, yielding after each, so driving the enumerator to its end leaves exactly
	/// three entries.
	/// </summary>
	static IEnumerator Steps(List<int> log) { for (int i = 0; i < 3; i++) { log.Add(i); yield return null; } }

	[Fact]
	public void SerialTaskEnumeratorRunsItsEnumeratorButNoTask()
	{
		var log = new List<int>();
		var task = new SerialTaskEnumerator(Steps(log));
		while (task.MoveNext()) { }
		Assert.Equal(new[] { 0, 1, 2 }, log);
		// The test expects the constructor to refuse what AllocateNewTaskRoutine returns, taken as
		// an IEnumerator, by throwing ArgumentException.
		Assert.Throws<ArgumentException>(() => new SerialTaskEnumerator(TaskRunner.Instance.AllocateNewTaskRoutine() as IEnumerator));
	}

	static Texture2D Image(int w, int h) { return new Texture2D(w, h, TextureFormat.ARGB32, false); }

	[Fact]
	public void SpriteAtlasIsBuiltAndPacked()
	{
		Texture2D atlas = Image(8, 4), overlay = Image(4, 4);
		var full = new Rect(0, 0, 1, 1);
		// "gun" is given in both dictionaries and "wheel" only in the first. The next assertion
		// expects gun's texture to come from the overlay.
		commands.Build<SpriteAtlasCommand>().Configure(atlas, new Dictionary<string, Rect> { { "gun", full }, { "wheel", full } }, overlay, new Dictionary<string, Rect> { { "gun", full } }).Execute();
		var sprites = root.container.Build<AtlasBuilderService>().sprites;
		Assert.Equal((atlas, overlay), (sprites["wheel"].Key, sprites["gun"].Key));
		var packer = root.container.Build<AtlasPackerService>();
		// These sizes match packing the 8×4 atlas and the 4×4 overlay side by side with padding 2.
		// The width is 2 + (8 + 2) + (4 + 2) = 18, and the height is 4 + 2·2 = 8.
		Assert.Equal((18, 8), (packer.texture.width, packer.texture.height));
		// The overlay lands at x = 2 + 8 + 2 = 12 and y = 2, so its full rect becomes (12/18, 2/8,
		// 4/18, 4/8).
		Assert.Equal(new Rect(12f / 18, 2f / 8, 4f / 18, 4f / 8), packer.rects["gun"]);
	}

	[Fact]
	public void AtlasesReachTheAtlasProvider()
	{
		Texture2D atlas = Image(2, 2), icons = Image(2, 2);
		var rects = new Dictionary<string, Rect> { { "a", new Rect(0, 0, 1, 1) } };
		commands.Build<ApplyAtlasCommand>().WithAtlases(atlas, rects, icons, rects).Execute();
		var provider = root.container.Build<IAtlasProvider>();
		Assert.Equal((atlas, icons, rects), (provider.GetAtlasTexture(), provider.GetIconTexture(), provider.GetIconRects()));
	}

	[Fact]
	public void WonBattleClosesTheSessionAndShowsTheStatsOnceTheWinEffectEnds()
	{
		ws.On(182, r => new OperationResponse());
		// RoomId is set first so that its becoming null shows the command closed the session.
		SessionState.RoomId = 4;
		var start = DateTime.UtcNow;
		commands.Build<GameWonCommand>().Execute();
		Assert.Equal(GameStateResult.Won, root.container.Build<GameResultService>().result);
		Assert.True(root.container.Build<HudPanel>().battleOver);
		Assert.True(SessionState.RoomId == null && SessionState.StartTime >= start);
		// Operation 182 is expected to be the only web-service request, carrying true in parameter
		// 1.
		Assert.Equal(true, ws.Received[0].Parameters[1]);
		Assert.Contains(EventManager.Instance.Posted, p => p.name == "WinJingle");
		EngineHost.RunFrame();
		// One frame is not enough: the stats screen must wait for the win effect. RunUntil then
		// allows up to 60 frames.
		Assert.False(root.screens.IsScreenActive(GuiScreens.BattleStatsScreen));
		Assert.True(EngineHost.RunUntil(() => root.screens.IsScreenActive(GuiScreens.BattleStatsScreen), 60));
	}

	[Fact]
	public void InvitationAnswersAreSentThenInvitationsAreFetchedAndAnnounced()
	{
		ws.On(151, r => new OperationResponse());
		ws.On(180, r => { var reply = new OperationResponse(); reply.Parameters[1] = new[] { "ann" }; return reply; });
		var bus = root.container.Build<MessageBus>();
		var published = new List<SocialMessageType>();
		InvitationsLoaded loaded = null;
		bus.published += m => published.Add(m.messageDispatched);
		bus.broadcast += b => loaded = b as InvitationsLoaded;
		commands.Build<FetchInvitationsCommand>().Inject(new CommandArgs { InvitationResponses = new Dictionary<string, bool> { { "bob", true } } }).Execute();
		// Five frames let both requests go out and their answers come back.
		EngineHost.RunFrames(5);
		// The answers are sent first (151), and only then are the invitations fetched (180).
		Assert.Equal(new byte[] { 151, 180 }, ws.Received.Select(r => r.OperationCode));
		Assert.True(((Dictionary<string, bool>)ws.Received[0].Parameters[1])["bob"]);
		// The reply to 180 lists one inviter, "ann", so exactly one invitation is loaded.
		Assert.Equal("ann", Assert.Single(loaded.invitations).inviter);
		Assert.Equal(new[] { SocialMessageType.DataNeedsRefreshing }, published);
		Assert.False(root.container.Build<BusyService>().IsShown);
	}

	[Fact]
	public void CubeObjectAtAGridPositionHasItsInstanceIdDispatched()
	{
		Battle.Enter((1, 1), (9, 2));
		var cube = new GameObject("cube");
		var at = new Byte3(1, 0, 0);
		// Player 9 gets a spawned machine holding the cube. Player 8 is neither entered nor
		// spawned.
		Battle.Spawn(root, new EntityDiedEvent { targetId = 9 }, new GameObject("Machine"), (cube, new PersistentCubeData()));
		var ids = new List<int>();
		root.container.Build<InstanceDispatcher>().dispatched += ids.Add;
		Inject(commands.Build<DispatchInstanceIdCommand>(), new CommandPayload { playerId = 9, gridPosition = at }).Execute();
		Inject(commands.Build<DispatchInstanceIdCommand>(), new CommandPayload { playerId = 8, gridPosition = at }).Execute();
		// Only player 9's request dispatches an id, so the list holds just the cube's instance id.
		Assert.Equal(new[] { cube.GetInstanceID() }, ids);
	}

	[Fact]
	public void ShotsAreFiredAtTheTargetsMachineOnlyWhenItHasOne()
	{
		Battle.Enter((1, 1), (2, 2));
		var machine = Battle.Spawn(root, new EntityDiedEvent { targetId = 2 }, new GameObject("Machine"));
		var fired = new List<int>();
		root.container.Build<ShotDispatcher>().fired += (blocks, node, type) => fired.Add(node);
		var data = new FireCommandData();
		data.SetData(2, new List<BlockData> { new BlockData() }, TargetType.Player);
		Inject(commands.Build<FireWeaponCommand>(), data).Execute();
		// The same blocks are aimed at player 3, who has no spawned machine, so no second shot is
		// expected.
		data.SetData(3, data.blocks, TargetType.Player);
		Inject(commands.Build<FireWeaponCommand>(), data).Execute();
		Assert.Equal(new[] { machine.EntityId }, fired);
	}

	[Fact]
	public void WeaponHitIsHeardAndLogged()
	{
		var hit = new WeaponConvertCommand { timer = 0.25f };
		Inject(commands.Build<ApplyWeaponHitCommand>(), hit).Execute();
		// Fabric parameters are keyed by event, parameter name and GameObject, with null for none.
		// A hit with a timer of 0.25 is expected to set maxTime to 0.5.
		Assert.Equal(0.5f, EventManager.Instance.Parameters[("PlayerHitImpact", "maxTime", null)]);
		Assert.Contains(EventManager.Instance.Posted, p => p.name == "PlayerHitImpact");
		Assert.Same(hit, root.container.Build<HitLogService>().hits.Last());
	}

	[Fact]
	public void CubeRequestBuildsTheLabelledPrefabWhereTheSnapshotSays()
	{
		Inject(commands.Build<ExecuteRequestCommand>(), new CubeSnapshot(1, 0, new Vector3(1, 2, 3), Quaternion.identity, "Laser", 1, Vector3.one)).Execute();
		// The prefab "Laser" is expected to be cloned under Unity's "(Clone)" name, at the
		// snapshot's position.
		Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("Laser(Clone)").transform.position);
	}

	[Fact]
	public void SpawnEarnsClockCycles()
	{
		Inject(commands.Build<SpawnRequestCommand>(), new SpawnCommandData(7)).Execute();
		var award = Sent(NetworkEvent.AwardClockCyclesRequest, new ClockCyclesAwardData(0, 0f));
		Assert.Equal((7, 1f, BuildModeType.Spawn), (award.playerId, award.clockCycles, award.buildModeType));
	}

	[Fact]
	public void BattleStartEarnsClockCycles()
	{
		Inject(commands.Build<StartBattleCommand>(), new SpawnCommandData(8)).Execute();
		var award = Sent(NetworkEvent.AwardClockCyclesRequest, new ClockCyclesAwardData(0, 0f));
		Assert.Equal((8, 4f, BuildModeType.StartBattle), (award.playerId, award.clockCycles, award.buildModeType));
	}

	[Fact]
	public void TargetActionOnTheLocalPlayerReportsItsDeath()
	{
		Battle.Enter((3, 1), (5, 2));
		var died = new List<int>();
		root.container.Build<WeaponService>().AddEntityDiedListener(e => died.Add(e.targetId));
		Inject(commands.Build<TargetActionCommand>(), new WeaponTarget(5)).Execute();
		Inject(commands.Build<TargetActionCommand>(), new WeaponTarget(3)).Execute();
		// The action on 5 reports nothing and the one on 3 reports a death, so died holds only 3.
		Assert.Equal(new[] { 3 }, died);
	}

	[Fact]
	public void PracticeGameLoadsThePlayersDataThenSetsUpTheGameAndLocksInput()
	{
		// 0 matches none of the answered operations, so every request succeeds.
		StartPracticeGame(0);
		Assert.True(EngineHost.RunUntil(() => SessionState.MapName == UnityEngine.Object.FindObjectOfType<ConfigProvider>().ResolveCurrentTimeMap(), 10));
		// Sorting makes the check independent of request order. Each operation must be requested
		// exactly once.
		Assert.Equal(new byte[] { 14, 43, 183, 184, 185, 186, 187, 188, 189 }, ws.Received.Select(r => r.OperationCode).OrderBy(c => c));
		Assert.Equal(GameModeType.PraticeMode, SessionState.GameMode);
		Assert.Empty(SessionState.PlayerDependencies);
		// The clan name comes from operation 43's answer for the user "pilot" set in
		// StartPracticeGame.
		Assert.Equal("Bolts", SessionState.GetClanInfos()["pilot"].ClanName);
		Assert.False(root.container.Build<BusyService>().IsShown);
		Assert.True(((GuiScreenController)root.container.Build<IGuiScreenController>()).blocked);
	}

	[Fact]
	public void PracticeGameSetUpStopsAtARefusedRequest()
	{
		StartPracticeGame(186);
		EngineHost.RunFrames(10);
		// Refusing 186 stops the set-up before a map is chosen and before input is locked.
		Assert.Null(SessionState.MapName);
		Assert.False(((GuiScreenController)root.container.Build<IGuiScreenController>()).blocked);
	}

	// Loads the player's data for a practice game, the server answering each request (refused: the one it refuses).
	void StartPracticeGame(byte refused)
	{
		Authentication.User.Instance().Username = "pilot";
		// MapName, blocked and the cached clan info are reset so that the checks see only this
		// run's effects, not a value left by another test.
		SessionState.MapName = null;
		((GuiScreenController)root.container.Build<IGuiScreenController>()).blocked = false;
		FriendsList.mPlayerClanInfo = null;
		ws.On(43, r => new OperationResponse { Parameters = { [31] = "Bolts", [32] = "", [34] = (int)ClanType.Open } });
		// Parameter 10 carries four zero bytes.
		ws.On(14, r => { var reply = new OperationResponse(); reply.Parameters[10] = new byte[4]; return reply; });
		var answers = new Dictionary<byte, object> { { 183, 5f }, { 184, 3 }, { 185, new[] { 100f } }, { 186, 5f }, { 187, "idle" }, { 188, new[] { 2 } }, { 189, 1 } };
		foreach (var answer in answers)
			ws.On(answer.Key, r => { var reply = new OperationResponse { ReturnCode = (short)(answer.Key == refused ? 1 : 0) }; reply.Parameters[1] = answer.Value; reply.Parameters[2] = 10f; return reply; });
		commands.Build<LoadPlayerDataCommand>().Execute();
	}
}

// Commands on what the program loads as it starts: each test sets what the server answers, then starts the program.
public class CommandStartupTests
{
	public CommandStartupTests()
	{
		// This class takes no fixture. Resetting the engine and servers lets each test start a
		// root against its own server answers.
		EngineHost.Reset();
		Server.ResetAll();
	}

	[Fact]
	public void UsedItemLeavesTheLoadedInventoryAndTheItemViewsRefresh()
	{
		// Operation 51 answers the Photon authentication too.
		var root = MainContextFixture.Start(s => s.On(51, r => new OperationResponse { Parameters = { [61] = new ExitGames.Client.Photon.Hashtable { ["00000005"] = 1, ["00000006"] = 2 }, [50] = 5000000000L, [47] = 1, [49] = 1 } }));
		var commands = root.container.Build<ICommandBuilder>();
		var cubes = root.container.Build<CubeInventory>();
		bool reloaded = false, notified = false;
		root.container.Build<EquipmentModel>().Reloaded += () => reloaded = true;
		root.container.Build<ItemNotifier>().Schedule(() => notified = true);
		CommandTests.Inject(commands.Build<ApplyItemCommand>(), new ItemUseRequest { itemId = 6 }).Execute();
		// Using item 6 lowers it from 2 to 1 and leaves item 5 at 1.
		Assert.Equal((1u, 1u), (cubes.GetCubeCount(new CubeTypeID(5)), cubes.GetCubeCount(new CubeTypeID(6))));
		CommandTests.Inject(commands.Build<ApplyItemCommand>(), new ItemUseRequest { itemId = 5 }).Execute();
		// Using item 5 drops it from 1 to 0, so only "00000006" is left among the counts.
		Assert.Equal(new object[] { "00000006" }, root.container.Build<InventoryModel>().counts.Keys);
		Assert.True(reloaded && notified);
	}
}
