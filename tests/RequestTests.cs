/*
 * Tests that run web-service requests from a factory against scripted servers and check how
 * answers are parsed, cached, retried and routed to failure callbacks. The constructor resets the
 * service locator, the engine host, all scripted servers and the public static fields of three
 * cache types, so a test begins with no cached answers and no connection. A test registers a reply
 * builder per operation code with On, starts a request through Ask or through Execute followed by
 * a number of frames, and then checks the decoded answer and the server's Received log of
 * requests. Reply, Table, Crates, Logo and Dependencies build reply parameters and binary
 * payloads. OpenRobotShop loads the main scene for the shop tests.
 */
using System;
using System.Collections;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ExitGames.Client.Photon;
using GameServer;
using LobbyServiceLayer;
using Loot;
using SocialServiceLayer;
using SocialServiceLayer.Photon;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;
using WebServices;
using Xunit;

public class RequestTests
{
	/// <summary>
	/// xUnit builds a new instance of the class for each test, so every test gets its own factory.
	/// </summary>
	readonly GameWebServicesRequestFactory factory = new GameWebServicesRequestFactory();
	/// <summary>
	/// This is the scripted server that the request tests program with On and inspect through
	/// Received.
	/// </summary>
	readonly Server ws = Server.Get("webservices");

	public RequestTests()
	{
		// The resets run before any test code, so a connection or cached registry from an earlier
		// test cannot answer for this one.
		ServiceLocatorHolder.Reset();
		EngineHost.Reset();
		Server.ResetAll();
		// Readonly static fields are treated as dictionaries and emptied, because they can't be
		// reassigned; every other public static field is set to null. A readonly field that isn't
		// an IDictionary would make the cast throw, and every test would then fail in its
		// constructor.
		foreach (Type cache in new[] { typeof(FriendListState), typeof(FriendsList), typeof(FriendsData) })
			foreach (FieldInfo field in cache.GetFields(BindingFlags.Static | BindingFlags.Public))
				if (field.IsInitOnly) ((IDictionary)field.GetValue(null)).Clear(); else field.SetValue(null, null);
	}

	/// <summary>
	/// The response keeps the ReturnCode of a new OperationResponse, so scripted replies count as
	/// successes unless a test sets a code itself. A repeated key keeps the last value.
	/// </summary>
	static OperationResponse Reply(params (byte key, object value)[] parameters)
	{
		var response = new OperationResponse();
		foreach (var p in parameters) response.Parameters[p.key] = p.value;
		return response;
	}

	/// <summary>
	/// Photon Hashtable keyed by string; a repeated key keeps the last value.
	/// </summary>
	static Hashtable Table(params (string key, object value)[] entries)
	{
		var table = new Hashtable();
		foreach (var e in entries) table[e.key] = e.value;
		return table;
	}

	// Executes a request from the factory, runs frames until it is answered and answers what its success callback got
	// (default if it failed).
	T Ask<I, T>(Func<I> create) where I : IServiceRequest, IAnswerOnComplete<T>
	{
		// A failed request leaves got at its default, so callers see null, 0 or false.
		T got = default(T);
		bool answered = false;
		I request = create();
		// Both callbacks set answered, so a failure also ends the wait, but only the success
		// callback fills got.
		request.SetAnswer(new ServiceAnswer<T>(r => { got = r; answered = true; }, b => answered = true));
		request.Execute();
		// The result of RunUntil is ignored, so a request that is never answered within the limit
		// of 30 also returns the default. The id-mismatch test depends on this.
		EngineHost.RunUntil(() => answered, 30);
		return got;
	}

	[Fact]
	public void ClanInfoIsFetchedOnceThenServedFromTheCache()
	{
		// The clan type is sent as an int, as it would arrive over the wire, and the request
		// converts it back to the enum.
		ws.On(43, r => Reply((31, "Bolts"), (32, "We build"), (34, (int)ClanType.Closed)));
		ClanInfo first = Ask<IClanInfoRequest, ClanInfo>(factory.Create<IClanInfoRequest>);
		ClanInfo second = Ask<IClanInfoRequest, ClanInfo>(factory.Create<IClanInfoRequest>);
		Assert.Equal(("Bolts", "We build", ClanType.Closed), (first.ClanName, first.ClanDescription, first.ClanType));
		// The same instance, together with a single received request, shows that the second call
		// is served from the cache.
		Assert.Same(first, second);
		Assert.Single(ws.Received);
	}

	[Fact]
	public void CommunityShopSettingsAreFetchedOnce()
	{
		// "ci" holds one CPU limit per category, so GetCategories()[1] reads the second entry,
		// 1200.
		ws.On(92, r => Reply((110, Table(("ci", new[] { 600, 1200 }), ("cts", 1.5f), ("bl", 0f), ("rs", 0f)))));
		CommunityData data = Ask<ServiceRequest, CommunityData>(factory.Create<ServiceRequest>);
		Ask<ServiceRequest, CommunityData>(factory.Create<ServiceRequest>);
		Assert.Equal(1200, data.GetCategories()[1].GetCpuLimit());
		Assert.Equal(1.5f, data.GetCostFactor());
		Assert.Single(ws.Received);
	}

	[Fact]
	public void StaticDataLoaderLoadsOnInjection()
	{
		var container = new Container();
		container.Bind<IServiceRequestFactory>().AsInstance(factory);
		// Injection alone has to load the data: no frames run before IsLoaded is checked.
		Assert.True(container.Inject(new StaticDataLoader()).IsLoaded());
	}

	[Fact]
	public void WeaponStatsAreParsedPerItemAndCached()
	{
		// projectileSpeed is sent as a double and read as the float 250.5. projectilesPerShot is
		// not sent, and the assertion expects 1 for it.
		var stats = Table(("damageInflicted", 120), ("projectileSpeed", 250.5), ("groupFireScales", new[] { 1f, 0.5f }));
		// The item key travels as the string "7" and comes back as the int key 7.
		ws.On(47, r => Reply((1, new Dictionary<string, Hashtable> { { "7", stats } })));
		var got = Ask<IStatsRequest, IDictionary<int, WeaponStatsData>>(factory.Create<IStatsRequest>);
		Ask<IStatsRequest, IDictionary<int, WeaponStatsData>>(factory.Create<IStatsRequest>);
		Assert.Equal((120, 250.5f, 0.5f, 1), (got[7].damageInflicted, got[7].projectileSpeed, got[7].groupFireScales[1], got[7].projectilesPerShot));
		Assert.Single(ws.Received);
	}

	[Fact]
	public void MalformedWeaponStatsAnswerIsRetriedThenFails()
	{
		// The key "laser" can't become an item id. The request is sent four times, once plus three
		// retries, before the failure callback runs.
		ws.On(47, r => Reply((1, new Dictionary<string, Hashtable> { { "laser", new Hashtable() } })));
		ServiceBehaviour failure = null;
		factory.Create<IStatsRequest>().SetAnswer(new ServiceAnswer<IDictionary<int, WeaponStatsData>>(s => { }, b => failure = b)).Execute();
		Assert.True(EngineHost.RunUntil(() => failure != null, 10));
		Assert.Equal(4, ws.Received.Count);
	}

	[Fact]
	public void PlayerStatCountersAreFetchedOnce()
	{
		// The counters arrive nested under the "stats" key of parameter 1.
		ws.On(5, r => Reply((1, new Dictionary<string, Hashtable> { { "stats", Table(("battlesPlayed", 10), ("battlesWon", 4), ("chestsOpened", 2)) } })));
		Ask<IPlayerStatsRequest, CounterSet>(factory.Create<IPlayerStatsRequest>);
		CounterSet cached = Ask<IPlayerStatsRequest, CounterSet>(factory.Create<IPlayerStatsRequest>);
		Assert.Equal((10, 4, 2), (cached.BattlesPlayed, cached.BattlesWon, cached.ChestsOpened));
		Assert.Single(ws.Received);
	}

	[Fact]
	public void CubeRaritiesAreParsedFromHexIdsAndCached()
	{
		// The assertion maps minCost to forgeCost, canDrop to inCrate and tid to name. maxCost and
		// the drop flags per mode are sent but not checked.
		var cube = Table(("rarity", "Epic"), ("maxCost", 90), ("minCost", 40), ("cubesPerCube", 1), ("canDrop", true), ("canDropInPvE", true), ("canDropInPvP", false), ("tid", "strLaser"));
		// The key is hexadecimal text: "1a" becomes the id 0x1a.
		ws.On(79, r => Reply((1, new Dictionary<string, Hashtable> { { "1a", cube } })));
		var got = Ask<ICubeRarityRequest, ReadOnlyDictionary<uint, CubeRarityData>>(factory.Create<ICubeRarityRequest>);
		Ask<ICubeRarityRequest, ReadOnlyDictionary<uint, CubeRarityData>>(factory.Create<ICubeRarityRequest>);
		Assert.Equal((CubeRarity.Epic, 40u, true, "strLaser"), (got[0x1a].rarity, got[0x1a].forgeCost, got[0x1a].inCrate, got[0x1a].name));
		Assert.Single(ws.Received);
	}

	[Fact]
	public void QuitterInfoIsParsed()
	{
		ws.On(3, r => Reply((19, true), (15, 8)));
		QuitterInfo info = Ask<IQuitterRequest, QuitterInfo>(factory.Create<IQuitterRequest>);
		Assert.Equal((true, 8), (info.WasOutsideZone, info.BuildMedalId));
	}

	[Fact]
	public void ServerConfigIsFetchedOnce()
	{
		ws.On(24, r => Reply((30, new Dictionary<string, object> { { "maxPartySize", 5 } })));
		Ask<IConfigRequest, Dictionary<string, object>>(factory.Create<IConfigRequest>);
		var config = Ask<IConfigRequest, Dictionary<string, object>>(factory.Create<IConfigRequest>);
		Assert.Equal(5, config["maxPartySize"]);
		Assert.Single(ws.Received);
	}

	[Fact]
	public void RequestsRunAsTasksAndAreDoneOnSuccessOrFailure()
	{
		// Only code 129 has a reply, so the int request fails. The parallel collection still
		// completes, which shows that a failed request also ends its task.
		ws.On(129, r => Reply((149, true)));
		var succeeding = factory.Create<IBoolValueRequest>();
		var failing = factory.Create<IIntValueRequest>();
		bool answer = false;
		ServiceBehaviour failure = null;
		// A callback that takes the value receives the answer. The one at the next step assigns a
		// ServiceBehaviour, so it is the failure callback.
		succeeding.SetAnswer(new ServiceAnswer<bool>(v => answer = v));
		failing.SetAnswer(new ServiceAnswer<IntValueResponse>(b => failure = b));
		var tasks = new ParallelTaskCollection();
		tasks.Add((ITask)succeeding);
		tasks.Add((ITask)failing);
		bool finished = false;
		tasks.onComplete += () => finished = true;
		TaskRunner.Instance.Run(tasks);
		Assert.True(EngineHost.RunUntil(() => finished, 10));
		Assert.True(answer);
		Assert.NotNull(failure);
	}

	[Fact]
	public void MatchDataComesFromTheSessionState()
	{
		// No reply is scripted. The match data is built only from these static session fields.
		SessionState.HostName = "game.robots.test";
		SessionState.RoomId = 12;
		SessionState.MapName = "Canyon";
		SessionState.GameMode = (GameModeType)2;
		BattleSessionInfo info = Ask<IMatchDataRequest, BattleSessionInfo>(factory.Create<IMatchDataRequest>);
		Assert.Equal(("game.robots.test", 12, "Canyon", (GameModeType)2), (info.HostName, info.RoomId, info.MapName, info.GameMode));
	}

	[Fact]
	public void FriendListIsUploadedAndCached()
	{
		// An empty reply is enough to acknowledge the upload.
		ws.On(2, r => Reply());
		var list = new FriendListResponse(new[] { "Ann", "Bob" }, new[] { "Cid" });
		factory.Create<IPlayerDataOperationRequest, FriendListResponse>(list).Execute();
		EngineHost.RunFrames(2);
		// Parameters 2 and 4 carry the two name arrays of the response unchanged.
		Assert.Equal(new[] { "Ann", "Bob" }, ws.Received[0].Parameters[2]);
		Assert.Equal(new[] { "Cid" }, ws.Received[0].Parameters[4]);
		// After the upload, the same response object becomes the cached platoon.
		Assert.Same(list, FriendsList.currentPlatoon);
	}

	/// <summary>
	/// Layout: an int32 count, then per crate a length-prefixed id string, an int kind and a source
	/// byte, followed by an int, a bool and two ints that the tests leave at zero or false.
	/// </summary>
	static byte[] Crates(params (string id, int kind, Loot.CrateSource source)[] crates)
	{
		var stream = new MemoryStream();
		var writer = new BinaryWriter(stream);
		writer.Write(crates.Length);
		foreach (var c in crates) { writer.Write(c.id); writer.Write(c.kind); writer.Write((byte)c.source); writer.Write(0); writer.Write(false); writer.Write(0); writer.Write(0); }
		return stream.ToArray();
	}

	[Fact]
	public void CratesAreSortedWithTutorialFirstAndCached()
	{
		// The crates are sent in the order b, a, t, and the assertion expects the tutorial crate
		// first, then a before b.
		ws.On(78, r => Reply((84, Crates(("b", 2, Loot.CrateSource.Purchase), ("a", 1, Loot.CrateSource.Purchase), ("t", 5, Loot.CrateSource.Tutorial)))));
		var first = Ask<CrateFetchService, List<CrateData>>(factory.Create<CrateFetchService>);
		var second = Ask<CrateFetchService, List<CrateData>>(factory.Create<CrateFetchService>);
		Assert.Equal(new[] { "t", "a", "b" }, first.ConvertAll(c => c._uniqueID));
		Assert.Equal(3, second.Count);
		Assert.Single(ws.Received);
	}

	[Fact]
	public void PlayerLevelIsAskedForThePlayer()
	{
		ws.On(91, r => Reply((96, Table(("level", 12), ("experience", 3400)))));
		// The player id 77 is sent as parameter 94, and the level table comes back in parameter
		// 96.
		PlayerLevelData level = Ask<IPlayerLevelRequest, PlayerLevelData>(() => factory.Create<IPlayerLevelRequest, int>(77));
		Assert.Equal(77, ws.Received[0].Parameters[94]);
		Assert.Equal((12, 3400), (level.Level, level.Experience));
	}

	[Fact]
	public void GarageSlotSaveSendsSlotVersionAndHash()
	{
		ws.On(45, r => Reply());
		bool saved = false;
		// The non-generic ServiceAnswer takes a callback with no argument, which runs when the
		// save is acknowledged.
		factory.Create<SaveRequest, SaveData>(new SaveData(new UniqueSlotIdentifier(4, 9), 3, 99)).SetAnswer(new ServiceAnswer(() => saved = true)).Execute();
		EngineHost.RunFrames(2);
		Assert.True(saved);
		// The slot identifier (4, 9) is sent as the text "4-9" in parameter 54, version 3 in 55
		// and hash 99 in 45.
		Assert.Equal(("4-9", 3, 99), ((string)ws.Received[0].Parameters[54], ws.Received[0].Parameters[55], ws.Received[0].Parameters[45]));
	}

	[Fact]
	public void InventoryIsFetchedOnce()
	{
		// Inventory keys are eight-digit hexadecimal cube ids: "0000001a" holds three cubes of
		// type 0x1a.
		ws.On(51, r => Reply((61, Table(("0000001a", 3)))));
		Ask<IInventoryRequest, InventoryData>(factory.Create<IInventoryRequest>);
		var inventory = Ask<IInventoryRequest, InventoryData>(factory.Create<IInventoryRequest>);
		// CubeInventory reads the cached inventory directly, without sending a request.
		Assert.Equal(3u, new CubeInventory().GetCubeCount(new CubeTypeID(0x1a)));
		Assert.Same(FriendListState.CachedInventory, inventory);
		Assert.Single(ws.Received);
	}

	[Fact]
	public void SocialPeerConnectsToItsServerAndItsCustomTypesCrossTheWire()
	{
		PhotonPeer2 peer = ServiceLayerCleanup.GetInstance().GetPeer();
		EventData got = null;
		peer.EventReceived += e => got = e;
		peer.Connect();
		var sent = new Friend("Ann");
		// The event goes through the social server's wire format, so both custom types must be
		// registered for serialization.
		Server.Get("social").Push(new EventData { Code = 4, Parameters = { { 1, sent }, { 2, new PartyStatus() } } });
		EngineHost.RunFrame();
		Assert.Equal("Ann", ((Friend)got[1]).Name);
		// A different instance with the same name shows that the Friend was serialized and
		// rebuilt, not passed by reference.
		Assert.NotSame(sent, got[1]);
		Assert.IsType<PartyStatus>(got[2]);
	}

	// The first of two requests made in one frame opens the connection and the second waits for it: each goes once.
	[Fact]
	public void RequestsMadeWhileConnectingGoOnceEachWhenConnected()
	{
		ws.On(129, r => Reply((149, true)));
		int answered = 0;
		for (int i = 0; i < 2; i++)
			factory.Create<IBoolValueRequest>().SetAnswer(new ServiceAnswer<bool>((bool v) => answered++)).Execute();
		EngineHost.RunFrames(3);
		// Two answers and two sends mean the request that waited was neither dropped nor sent
		// twice.
		Assert.Equal((2, 2), (answered, ws.Received.Count));
	}

	[Fact]
	public void SucceedingRequestAnswersAtOnce()
	{
		// This request answers without contacting the server: Received stays empty.
		Assert.NotNull(Ask<IServiceAnswerSink, ServiceReply>(factory.Create<IServiceAnswerSink>));
		Assert.Empty(ws.Received);
	}

	[Fact]
	public void PreviousBattleIsAskedByIdAndParsed()
	{
		// Parameters 56, 57 and 59 are sent but not checked. The assertion maps 50, 54, 55, 58 and
		// 61 to damage, kills, deaths, experience and reputation.
		ws.On(53, r => Reply((50, 900), (54, 3), (55, 1), (56, 2), (57, 40), (58, 120), (59, 15), (61, 7)));
		var battle = Ask<IPreviousBattleRequest, GetNewPreviousBattleRequestData>(() => factory.Create<IPreviousBattleRequest, string>("match-1"));
		// The battle id goes out as parameter 1.
		Assert.Equal("match-1", ws.Received[0].Parameters[1]);
		Assert.Equal((900, 3, 1, 120, 7), (battle.DamageDone, battle.Kills, battle.Deaths, battle.ExperienceEarned, battle.ReputationEarned));
	}

	[Fact]
	public void UserIdIsFetched()
	{
		// The handler echoes parameter 43 plus one: 42 is sent as an int, and the request reads 43
		// back as a uint.
		ws.On(39, r => Reply((43, (int)r.Parameters[43] + 1)));
		Assert.Equal(43u, Ask<IFetchUserIdRequest, uint>(() => factory.Create<IFetchUserIdRequest, uint>(42)));
	}

	[Fact]
	public void PhotonAuthenticationNeedsAllThreeValues()
	{
		// Only the "good" account gets all three values. Its session id, 5000000000, is larger
		// than an int can hold, so it must be read as a long. The "bad" account gets only a
		// session id and fails.
		ws.On(51, r => r.Parameters[1].Equals("good") ? Reply((50, 5000000000L), (47, 12), (49, 3)) : Reply((50, 1L)));
		var request = factory.Create<IRequestDone, string>("good");
		AuthResult result = null;
		request.SetAnswer(new ServiceAnswer<AuthResult>(r => result = r));
		request.Execute();
		ServiceBehaviour failure = null;
		var bad = factory.Create<IRequestDone, string>("bad");
		bad.SetAnswer(new ServiceAnswer<AuthResult>(b => failure = b));
		bad.Execute();
		EngineHost.RunFrames(3);
		Assert.Equal((5000000000L, 12, 3), (result.SessionId, result.PlayerId, result.AccountLevel));
		// The cast reaches isDone, which shows that a successful authentication also completes the
		// request as a task.
		Assert.True(((PhotonAuthRequest)request).isDone);
		Assert.Equal("The authentication reply has no player id", failure.exceptionThrown.Message);
	}

	[Fact]
	public void CachedResponseIsReplayedWithoutSending()
	{
		ws.On(140, r => Reply((1, "hello")));
		var answers = new List<object>();
		for (int i = 0; i < 2; i++)
		{
			// Each instance is new, so the cached response for code 140 is shared between
			// instances, not stored on one of them.
			var request = new CachedResponseRequest("strRobocloudError", "strUnableLoadSetting", 140);
			request.SetAnswer(new ServiceAnswer<object>(r => answers.Add(((OperationResponse)r)[1])));
			request.Execute();
			// Frames run between the two requests, so the second finds the stored response and is
			// replayed without a second send.
			EngineHost.RunFrames(2);
		}
		Assert.Equal(new object[] { "hello", "hello" }, answers);
		Assert.Single(ws.Received);
		// Any instance for code 140 can clear the shared response; its two strings play no part
		// here.
		new CachedResponseRequest("", "", 140).ClearCachedResponse();
		for (int i = 0; i < 2; i++)
		{
			var request = new CachedResponseRequest("strRobocloudError", "strUnableLoadSetting", 140);
			request.SetAnswer(new ServiceAnswer<object>(r => answers.Add(((OperationResponse)r)[1])));
			// Both requests after the clear are made in the same frame. The test checks only that
			// each still gets an answer, not how many sends they cause.
			request.Execute();
		}
		EngineHost.RunFrames(2);
		Assert.Equal(4, answers.Count);
		// Cleared again, so no later test starts with the response stored.
		new CachedResponseRequest("", "", 140).ClearCachedResponse();
	}

	[Fact]
	public void AnswerTaskWaitsForItsRequest()
	{
		ws.On(8, r => Reply((2, "Ann")));
		// The AnswerTask runs the request inside a serial collection and keeps the answer for
		// reading after isDone.
		var task = new AnswerTask<string>(factory.Create<INameRequest>());
		var serial = new SerialTaskCollection();
		serial.Add(task);
		TaskRunner.Instance.Run(serial);
		Assert.True(EngineHost.RunUntil(() => task.isDone, 5));
		Assert.Equal("Ann", task.answer);
	}

	static byte[] Logo(int width)
	{
		// An encoded JPEG of a width-by-4 texture, so the logo sizes differ only in width.
		return new Texture2D(width, 4, TextureFormat.ARGB32, false).EncodeToJPG();
	}

	[Fact]
	public void ClanLogosArePackedIntoAnAtlas()
	{
		// The clan "Bolts" gets an 8-pixel-wide logo, and every other clan a 4-pixel one.
		ws.On(139, r => Reply((1, Logo(r.Parameters[1].Equals("Bolts") ? 8 : 4))));
		var clans = new Dictionary<string, ClanInfo> { { "bolts", new ClanInfo("Bolts", "", ClanType.Open, 3) }, { "nuts", new ClanInfo("Nuts", "", ClanType.Open, 2) } };
		ClanLogoAtlas atlas = null;
		factory.Create<IClanLogoRequest, IDictionary<string, ClanInfo>>(clans).SetAnswer(new ServiceAnswer<ClanLogoAtlas>(a => atlas = a)).Execute();
		Assert.True(EngineHost.RunUntil(() => atlas != null, 10));
		Assert.Equal(18, atlas.Atlas.width);
		// Rects are normalized to the atlas, so the 8-pixel logo spans 8/18 of its 18-pixel width.
		Assert.Equal(8f / 18f, atlas.Rects["Bolts"].width, 3);
		Assert.Same(atlas, FriendsList.clanLogos);
		// Parameter 2 names the logo set being fetched.
		Assert.Equal("clan-logos", ws.Received[0].Parameters[2]);
	}

	[Fact]
	public void LobbyEventListenerDispatchesTheEventsOfItsPeer()
	{
		var dispatcher = new PhotonEventDispatcher();
		EventData got = null;
		dispatcher.Add(9, e => got = e);
		// The listener is created only for its effect: it hooks the dispatcher to the social
		// peer's events.
		new LobbyEventListener(dispatcher);
		ServiceLayerCleanup.GetInstance().GetPeer().Connect();
		Server.Get("social").Push(new EventData { Code = 8 });
		EngineHost.RunFrame();
		// The dispatcher has a handler only for code 9, so event 8 reaches nobody.
		Assert.Null(got);
		Server.Get("social").Push(new EventData { Code = 9, Parameters = { { 1, "go" } } });
		EngineHost.RunFrame();
		Assert.Equal("go", got[1]);
	}

	[Fact]
	public void BoolValueIsRead()
	{
		ws.On(129, r => Reply((149, true)));
		Assert.True(Ask<IBoolValueRequest, bool>(factory.Create<IBoolValueRequest>));
		Assert.Equal(129, ws.Received[0].OperationCode);
	}

	[Fact]
	public void CachedRequestAnswersAgainFromTheCachedResponse()
	{
		// The cube cache is cleared first and last, because it is kept across request instances.
		var again = factory.Create<CubeDataRequest>();
		again.ClearCache();
		// The key "a" is read as hexadecimal, which is why id 10 is expected.
		ws.On(48, r => Reply((1, new Dictionary<string, Hashtable> { { "a", new Hashtable() } })));
		Ask<CubeDataRequest, ReadOnlyDictionary<CubeTypeID, CubeDefinition>>(factory.Create<CubeDataRequest>);
		// The instance created before the first request still answers from the cache that request
		// filled, with no new send.
		Assert.True(Ask<CubeDataRequest, ReadOnlyDictionary<CubeTypeID, CubeDefinition>>(() => again).ContainsKey(new CubeTypeID(10)));
		Assert.Single(ws.Received);
		again.ClearCache();
		Ask<CubeDataRequest, ReadOnlyDictionary<CubeTypeID, CubeDefinition>>(() => again);
		Assert.Equal(2, ws.Received.Count);
		again.ClearCache();
	}

	[Fact]
	public void CubeCountsAreUsageLessLossesAndCached()
	{
		// Each count is "used" less "lost": 5 − 2 = 3 for 0x1a. For 0xff there is no "lost", and
		// the count is the full 4.
		var cubes = new Dictionary<string, Hashtable> { { "1a", Table(("used", 5), ("lost", 2)) }, { "ff", Table(("used", 4)) } };
		ws.On(108, r => Reply((1, cubes)));
		Ask<ICubeCountsRequest, ReadOnlyDictionary<CubeTypeID, uint>>(factory.Create<ICubeCountsRequest>);
		var counts = Ask<ICubeCountsRequest, ReadOnlyDictionary<CubeTypeID, uint>>(factory.Create<ICubeCountsRequest>);
		Assert.Equal((3u, 4u), (counts[new CubeTypeID(0x1a)], counts[new CubeTypeID(0xff)]));
		Assert.Single(ws.Received);
	}

	[Fact]
	public void IntValueIsCachedUntilCleared()
	{
		ws.On(123, r => Reply((143, 7)));
		Ask<IIntValueRequest, IntValueResponse>(factory.Create<IIntValueRequest>);
		var request = factory.Create<IIntValueRequest>();
		Assert.Equal(7, Ask<IIntValueRequest, IntValueResponse>(() => request).Value);
		Assert.Single(ws.Received);
		// Clearing on any instance makes the next request, from a new instance, send again.
		request.ClearCachedValue();
		Ask<IIntValueRequest, IntValueResponse>(factory.Create<IIntValueRequest>);
		Assert.Equal(2, ws.Received.Count);
	}

	[Fact]
	public void ProgressIsFetchedOnceAndCompletesTheTask()
	{
		// The progress value is sent as the double 0.25 and read as the float 0.25.
		ws.On(5, r => Reply((1, new Dictionary<string, Hashtable> { { "progress", Table(("value", 0.25)) } })));
		var request = (PreloadRequest)factory.Create<IPreloadRequest>();
		bool completed = false;
		request.OnComplete(ok => completed = ok);
		Assert.Equal(0.25f, Ask<IPreloadRequest, ProgressResponse>(() => request).Value);
		Assert.Equal(0.25f, Ask<IPreloadRequest, ProgressResponse>(factory.Create<IPreloadRequest>).Value);
		// OnComplete reports success, and the request counts as done once its first answer
		// arrives.
		Assert.True(completed && request.isDone);
		Assert.Single(ws.Received);
	}

	[Fact]
	public void SlotIsCreatedWithAnEmptyState()
	{
		// Parameters 40 and 41 are joined with a dash into the slot identifier "10-20".
		ws.On(38, r => Reply((45, 3), (42, "Tank"), (40, "10"), (41, "20")));
		SlotResponse slot = Ask<ISlotRequest, SlotResponse>(factory.Create<ISlotRequest>);
		Assert.Equal((3u, "Tank", "10-20"), (slot.SlotId, slot.Name, slot.Identifier.ToString()));
		// Creating the slot also adds a state for slot id 3 with the given name and an empty
		// weapon order.
		Assert.Equal("Tank", FriendListState.SlotStates[3].Name);
		Assert.Empty(FriendListState.SlotStates[3].WeaponOrder.Order);
	}

	[Fact]
	public void ScreenshotIsSavedToItsFileAndAnsweredOnceAsNew()
	{
		var image = new byte[] { 1, 2, 3 };
		// Saving answers with the same array and writes it to screenshot.jpg in the working
		// directory; the server is not involved.
		Assert.Same(image, Ask<ISaveFileRequest, byte[]>(() => factory.Create<ISaveFileRequest, byte[]>(image)));
		Assert.Equal(image, File.ReadAllBytes("screenshot.jpg"));
		RequestResult first = Ask<ISavedScreenshotRequest, RequestResult>(factory.Create<ISavedScreenshotRequest>);
		RequestResult second = Ask<ISavedScreenshotRequest, RequestResult>(factory.Create<ISavedScreenshotRequest>);
		// The saved screenshot counts as new only the first time it is read; the second read gets
		// the same data marked as not new.
		Assert.Equal((true, false), (first.IsNew, second.IsNew));
		Assert.Same(image, second.Data);
		// The file is deleted so a later run starts without it.
		File.Delete("screenshot.jpg");
	}

	[Fact]
	public void RobotLayoutRoundTrips()
	{
		var layout = new RobotLayout();
		layout.SetData(2, 1, new ItemDescriptorImpl(ItemCategory.Chaingun, ItemSize.Small),
			new FasterList<Vector3> { new Vector3(1f, 2f, 3f), new Vector3(-4f, 0.5f, 0f) }, new FasterList<Vector3> { Vector3.one, new Vector3(2f, 2f, 2f) },
			new FasterList<bool> { true, false }, new FasterList<bool> { false, true }, 7.5f, new FasterList<Simulation.Hardware.Weapons.TargetType> { Simulation.Hardware.Weapons.TargetType.Player, Simulation.Hardware.Weapons.TargetType.TeamBase });
		// Serialize followed by the byte-array constructor must keep counts, weight, descriptor,
		// per-part vectors, flags and target types. Vectors are compared to two decimal places.
		var got = new RobotLayout(layout.Serialize());
		Assert.Equal((2, 1, 7.5f, ItemCategory.Chaingun, ItemSize.Small), (got.PartCount, got.SecondaryCount, got.Weight, got.Descriptor.itemCategory, got.Descriptor.itemSize));
		Assert.Equal(-4f, got.Positions[1].x, 2);
		Assert.Equal(2f, got.Scales[1].y, 2);
		Assert.Equal((true, false, true), (got.IsLocked[0], got.IsVisible[0], got.IsVisible[1]));
		Assert.Equal(Simulation.Hardware.Weapons.TargetType.TeamBase, got.TargetTypes[1]);
	}

	[Fact]
	public void AnswerGoesOnlyToTheSessionWhoseRequestIdItCarries()
	{
		string id = null;
		// Parameter 0 of the request carries its id. A reply that carries a different id in
		// parameter 0 is ignored, neither callback runs, and Ask times out and returns null.
		ws.On(8, r => { id = (string)r.Parameters[0]; return Reply((0, "another request"), (2, "Ann")); });
		Assert.Null(Ask<INameRequest, string>(factory.Create<INameRequest>));
		ws.On(8, r => Reply((2, "Ann")));
		Assert.Equal("Ann", Ask<INameRequest, string>(factory.Create<INameRequest>));
		// The request id is sent as GUID text.
		Assert.True(Guid.TryParse(id, out _));
	}

	// Opens the community robot shop of the main scene once its start-up has ended, the server answering the shop's
	// settings, a rare cube 1a and a page of robots; the overlay is shown as the GUI outside the fragment shows it.
	(MainCompositionRoot, Mothership.RobotShopCommunityListView, Mothership.RobotShopModelView) OpenRobotShop()
	{
		// The robot's cube blob: an int32 count of 3, then per cube the uint type 0x1a and an int
		// left at zero.
		var cubes = new MemoryStream();
		var w = new BinaryWriter(cubes);
		w.Write(3);
		for (int i = 0; i < 3; i++) { w.Write(0x1au); w.Write(0); }
		MainCompositionRoot root = MainScene.Load(server =>
		{
			// Category limits 600 and 900 are scripted here, so the filter test can expect CPU
			// category 2 to send the range 600–900.
			server.On(92, r => Reply((110, Table(("ci", new[] { 600, 900 }), ("cts", 1.2f), ("bl", 0f), ("rs", 0f)))));
			server.On(79, r => Reply((1, new Dictionary<string, Hashtable> { { "1a", Table(("rarity", "Rare"), ("minCost", 40), ("canDrop", true)) } })));
			// Code 131 answers earnings 30 and 2, which the shop shows as "30 / 2" once they are
			// collected.
			server.On(131, r => Reply((1, 30), (2, 2)));
			// The single robot on the page has id 5, the name "Crab" and the price 500.
			server.On(130, r => Reply((1, new[] { Table(("id", 5), ("name", "Crab"), ("owner", "Ann"), ("price", 500), ("cubes", cubes.ToArray())) })));
		});
		// Start-up must reach the garage screen within 100 frames, or the helper fails before
		// opening the shop.
		Assert.True(EngineHost.RunUntil(() => root.screens.IsScreenActive(GuiScreens.Garage), 100));
		root.container.Build<LoadingService>().Show();
		EngineHost.RunFrame();
		var scene = root.container.Build<Svelto.Context.UnityContext>();
		return (root, scene.GetComponentInChildren<Mothership.RobotShopCommunityListView>(true), scene.GetComponentInChildren<Mothership.RobotShopModelView>(true));
	}

	[Fact]
	public void RobotShopCollectsEarningsFiltersAndBuysAtTheSunkCostOfTheReloadedInventory()
	{
		var (root, list, model) = OpenRobotShop();
		ws.On(132, r => Reply((1, 30), (2, 2)));
		ws.On(51, r => Reply((61, Table(("0000001a", 2)))));
		ws.On(133, r => Reply((2, new byte[] { 1 }), (3, new byte[] { 2 })));
		ws.On(138, r => Reply());
		// Before the inventory is reloaded, the robot's sunk cost equals its price of 500.
		Assert.Equal(("30", true, 600, 500u), (list.earningsLabel.text, list.earningButton.isEnabled, list.Categories[0].GetCpuLimit(), list.Robots[0].GetSunkCost()));
		list.OnClaimCommunityShopEarningsEvent();
		EngineHost.RunFrames(2);
		// The single frame that follows sends the filtered page request; it is the last code 130
		// in the log.
		list.OnSearchParametersUpdatedEvent(new SearchParameters { WeaponType = 3, CpuCategory = 2, SearchText = "crab" });
		EngineHost.RunFrame();
		OperationRequest filtered = ws.Received.FindLast(r => r.OperationCode == 130);
		// Weapon type 3 arrives as the Chaingun category, and CPU category 2 as the limits 600 and
		// 900 from the settings.
		Assert.Equal(((int)ItemCategory.Chaingun, 600, 900, "crab"), (filtered.Parameters[5], filtered.Parameters[6], filtered.Parameters[7], filtered.Parameters[9]));
		// After the reload reports two cubes of type 0x1a, the sunk cost is 420, 80 lower, which
		// is twice the minCost of 40 scripted for that cube.
		Assert.Equal(("30 / 2", 420u), (list.collectedEarningsLabel.text, list.Robots[0].GetSunkCost()));
		list.OnRobotPreviewEvent(0);
		EngineHost.RunFrame();
		var overlay = root.container.Build<LoadingService>();
		Assert.Equal(("Crab", 5, "Crab"), (overlay.RobotName, overlay.RobotId, model.nameLabel.text));
		list.OnRobotBuySunkCostEvent(0);
		EngineHost.RunFrame();
		OperationRequest purchase = ws.Received.Find(r => r.OperationCode == 138);
		// The purchase sends the robot id and the sunk cost of 420 it was shown at, and afterwards
		// the busy overlay is hidden.
		Assert.Equal((5, 420), (purchase.Parameters[1], purchase.Parameters[2]));
		Assert.False(root.container.Build<BusyService>().IsShown);
	}

	[Fact]
	public void RobotShopRemovesTheOwnSubmissionReportsFeaturesAndCancelsLoading()
	{
		var (root, list, model) = OpenRobotShop();
		// The reply to code 91 carries the level table together with the new earnings 45 and 3.
		ws.On(91, r => Reply((96, Table(("level", 12), ("experience", 3400))), (1, 45), (2, 3)));
		ws.On(134, r => Reply());
		ws.On(137, r => Reply());
		model.OnRemovePlayerShopSubmissionRequestedEvent();
		EngineHost.RunFrames(3);
		// Removing the submission refreshes the earnings label, and the code 91 request carries 5,
		// the scripted robot's id, in parameter 94.
		Assert.Equal(("45 / 3", 5), (list.collectedEarningsLabel.text, ws.Received.FindLast(r => r.OperationCode == 91).Parameters[94]));
		model.OnDevOnlySetFeaturedRequestedEvent();
		model.OnReportAbuseRequestedEvent("rude");
		EngineHost.RunFrames(3);
		Assert.Equal(5, ws.Received.Find(r => r.OperationCode == 134).Parameters[1]);
		Assert.Equal("rude", ws.Received.Find(r => r.OperationCode == 137).Parameters[2]);
		// The page reply carries a different request id, so the page never finishes loading and
		// the busy overlay stays up.
		ws.On(130, r => Reply((0, "another request")));
		list.ShowMoreEvent();
		EngineHost.RunFrame();
		var busy = root.container.Build<BusyService>();
		Assert.True(busy.IsShown);
		// The editing input comes from the input manager outside the fragment: a quit while a page loads cancels it.
		root.container.Build<RobotShopPresenter>().HandleEditingInput(new EditingInput(new Dictionary<EditingInputAxis, float> { { EditingInputAxis.QUIT, 1f } }));
		Assert.False(busy.IsShown);
	}

	[Fact]
	public void SessionCommandRestartsTheContextAndShowsTheMenu()
	{
		MainCompositionRoot main = MainScene.Load();
		EngineHost.RunFrame();
		var menu = UnityEngine.Object.FindObjectOfType<ConfigProvider>();
		// The menu is turned off first, so the check that it is active afterwards proves the
		// command turned it back on.
		menu.gameObject.SetActive(false);
		main.container.Build<ICommandBuilder>().Build<SessionCommand>().Execute();
		EngineHost.RunFrame();
		// The restart replaces the current composition root but leaves exactly one MainContext.
		Assert.NotSame(main, MainCompositionRoot.current);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<MainContext>());
		Assert.True(menu.gameObject.activeSelf);
	}

	static byte[] Dependencies()
	{
		var stream = new MemoryStream();
		var w = new BinaryWriter(stream);
		w.Write(1);
		// One dependency record: key, display name, a length-prefixed pair of bytes, two ints, a
		// bool, a string and the level 14.
		w.Write("ann"); w.Write("Ann"); w.Write(2); w.Write(new byte[] { 9, 9 }); w.Write(5); w.Write(3); w.Write(true); w.Write("ace"); w.Write(14);
		// After the record: a list of two values, 10 and 20, then a trailing zero.
		w.Write(2); w.Write(10); w.Write(20); w.Write(0);
		return stream.ToArray();
	}

	[Fact]
	public void PlayerDataSendsTheAntiCheatTokenAndParsesTheDependencies()
	{
		ws.On(14, r => Reply((10, Dependencies())));
		var got = Ask<IPlayerDataRequest, Dictionary<string, PlayerDataDependency>>(factory.Create<IPlayerDataRequest>);
		// Parameter 12 carries the anti-cheat token encoded as Base64.
		Assert.Equal(Convert.ToBase64String(EasyAntiCheatClient.GetUserToken()), ws.Received[0].Parameters[12]);
		// The assertion maps the second int of the record, 3, to Flags.
		Assert.Equal(("Ann", 14, 20, 3u), (got["ann"].DisplayName, got["ann"].Level, got["ann"].Values[1], got["ann"].Flags));
	}

	[Fact]
	public void ServerTimeIsReadAsFileTime()
	{
		var now = new DateTime(2026, 5, 1, 12, 0, 0, DateTimeKind.Utc);
		// The time is sent as a UTC file time in parameter 71 and must come back as the same UTC
		// DateTime.
		ws.On(63, r => Reply((71, now.ToFileTimeUtc())));
		var request = factory.Create<ServerTimeRequest>();
		Assert.Equal(now, Ask<ServerTimeRequest, DateTime>(() => request));
		Assert.True(request.isDone);
	}

	[Fact]
	public void LeagueBadgeStateIsParsed()
	{
		ws.On(61, r => Reply((69, Table(("active", true), ("slot", 2), ("highlighted", false)))));
		PartState state = Ask<IPlayerStatusRequest, PartState>(factory.Create<IPlayerStatusRequest>);
		Assert.Equal((true, 2, false), (state.IsActive, state.Slot, state.IsHighlighted));
	}

	[Fact]
	public void LoadoutUploadCarriesTheClientHash()
	{
		ws.On(90, r => Reply());
		factory.Create<IUploadLoadoutRequest, ProfileData2>(new ProfileData2 { ffo = 1, ffp = 2, ffq = 3 }).Execute();
		EngineHost.RunFrame();
		var sent = ws.Received[0].Parameters;
		// Parameters 43, 97 and 98 carry the three profile fields, and 99 carries a fixed hash
		// string.
		Assert.Equal((1, 2, 3, "3f9a1c27"), (sent[43], sent[97], sent[98], sent[99]));
	}

	[Fact]
	public void FriendNamesAreCachedAndMatchedWithoutCase()
	{
		// The names arrive as a string array in parameter 15.
		ws.On(8, r => Reply((15, new[] { "Ann", "Bob" })));
		Ask<IPlayerListRequest, HashSet<string>>(factory.Create<IPlayerListRequest>);
		var names = Ask<IPlayerListRequest, HashSet<string>>(factory.Create<IPlayerListRequest>);
		Assert.True(names.SetEquals(new[] { "Ann", "Bob" }));
		// The set compares names without regard to case, so "BOB" matches.
		Assert.Contains("BOB", names);
		Assert.Single(ws.Received);
	}

	[Fact]
	public void RegistryResetDropsTheConnection()
	{
		ws.On(8, r => Reply((2, "Ann")));
		Ask<INameRequest, string>(factory.Create<INameRequest>);
		int events = 0;
		// The first request opens the registry's connection, so the first pushed event reaches
		// this handler.
		ServiceLocatorHolder.GetInstance().GetRegistry().EventReceived += e => events++;
		ws.Push(new EventData());
		EngineHost.RunFrame();
		ServiceLocatorHolder.Reset();
		ws.Push(new EventData());
		EngineHost.RunFrame();
		// After the reset, the second event no longer reaches the old registry, so only one event
		// is counted.
		Assert.Equal(1, events);
	}

	[Fact]
	public void FriendIdsComeFromTheLoadedData()
	{
		// The constructor set FriendsData.FriendIds to null, so Execute throws until the ids have
		// been loaded.
		Assert.Throws<Exception>(() => factory.Create<IFriendsDataRequest>().SetAnswer(new ServiceAnswer<HashSet<uint>>((HashSet<uint> ids) => { })).Execute());
		FriendsData.FriendIds = new HashSet<uint> { 3, 5 };
		// The answer is the loaded set itself, not a copy.
		Assert.Same(FriendsData.FriendIds, Ask<IFriendsDataRequest, HashSet<uint>>(factory.Create<IFriendsDataRequest>));
	}

	[Fact]
	public void GameConfigIsTheServiceRegistry()
	{
		Assert.Same(ServiceLocatorHolder.GetInstance().GetRegistry(), new GameConfigProvider().GetGameConfig());
		Assert.NotNull(ServiceLocatorHolder.GetInstance().GetLookup());
	}

	[Fact]
	public void PlayerFlagsAreCachedUntilCleared()
	{
		ws.On(122, r => Reply((140, true), (141, false), (142, true)));
		Ask<IVoidServiceRequest, ItemFlags>(factory.Create<IVoidServiceRequest>);
		var request = factory.Create<IVoidServiceRequest>();
		ItemFlags flags = Ask<IVoidServiceRequest, ItemFlags>(() => request);
		// The assertion maps parameter 140 to MuteAll, 142 to LocalChat and 141 to Whisper.
		Assert.Equal((true, true, false), (flags.MuteAll, flags.LocalChat, flags.Whisper));
		Assert.Single(ws.Received);
		request.ClearCachedFlags();
		Ask<IVoidServiceRequest, ItemFlags>(factory.Create<IVoidServiceRequest>);
		Assert.Equal(2, ws.Received.Count);
	}

	[Fact]
	public void ServerErrorsReachTheFailureCallbackAndMaintenanceOrAntiCheatCodesThrow()
	{
		// A nonzero ReturnCode makes the request fail, with the DebugMessage as the exception's
		// message.
		ws.On(61, r => new OperationResponse { ReturnCode = 7, DebugMessage = "busy" });
		ServiceBehaviour failure = null;
		factory.Create<IPlayerStatusRequest>().SetAnswer(new ServiceAnswer<PartState>(b => failure = b)).Execute();
		EngineHost.RunFrames(3);
		// Return code 7 arrives as error code 9, with a fixed title and a "Quit" alternative.
		Assert.Equal((9, "busy", "Web services error", "Quit"), (failure.errorCode, failure.exceptionThrown.Message, failure.errorTitle, failure.alternativeText));
		// Choosing the alternative quits the application once.
		failure.Alternative();
		Assert.Equal(1, EngineHost.QuitCount);
		var thrown = new List<string>();
		// Only the text before the first colon of each logged exception is kept, which is the
		// exception or enum name.
		Application.LogCallback log = (message, stack, type) => { if (type == LogType.Exception) thrown.Add(message.Split(':')[0]); };
		Application.logMessageReceived += log;
		// These two requests have no answer set. Codes 125 and 12 are thrown as exceptions, not
		// passed to a failure callback.
		ws.On(61, r => new OperationResponse { ReturnCode = 125, DebugMessage = "maintenance" });
		factory.Create<IPlayerStatusRequest>().Execute();
		EngineHost.RunFrames(3);
		ws.On(61, r => new OperationResponse { ReturnCode = 12 });
		factory.Create<IPlayerStatusRequest>().Execute();
		EngineHost.RunFrames(3);
		Application.logMessageReceived -= log;
		Assert.Equal(new[] { "QuitDueToMaintenanceException", "EacErrorCodes" }, thrown);
	}

	[Fact]
	public void PlayerNameIsReadAndFailuresAreRetriedFirst()
	{
		ServiceBehaviour failure = null;
		// No reply is registered for code 8 yet, so every try fails. Within five frames the
		// request is sent four times and then fails.
		factory.Create<INameRequest>().SetAnswer(new ServiceAnswer<string>(b => failure = b)).Execute();
		EngineHost.RunFrames(5);
		Assert.Equal(4, ws.Received.Count);
		Assert.NotNull(failure);
		ws.On(8, r => Reply((2, "Ann")));
		// Once a reply is scripted, a new request succeeds, so the earlier failures leave nothing
		// cached.
		Assert.Equal("Ann", Ask<INameRequest, string>(factory.Create<INameRequest>));
	}
}
