/*
 * Events pushed through the named servers are checked for the handlers and state they reach. Each
 * test either takes the handler bound for a type from EventHandlerBindings or builds one from the
 * shared main context's container, and registers a callback that stores what it hears in got. It
 * then pushes an event code with byte-keyed parameters and asserts on got and on static state such
 * as FriendsList and SessionState. The last two tests go the other way: they assert on the
 * requests the "game" server received and on the chat messages its connection status changes
 * produce.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using GameServer;
using Network.Events;
using Simulation.Hardware.Weapons;
using UnityEngine;
using Xunit;
using State = PartyStatus.PlatoonMemberState;

// Events pushed by the social (which carries the lobby's too) and single-player servers reach the handlers that the main
// context registers with its event dispatchers.
public class EventTests : IClassFixture<MainContextFixture>
{
	/// <summary>
	/// Started once by the fixture and shared by every test in the class, so static state one test
	/// sets can still be there in the next; its container builds handlers and its enginesRoot
	/// builds entities.
	/// </summary>
	readonly MainCompositionRoot root;
	/// <summary>
	/// Last value a registered callback stored; xUnit makes a new instance for each test, so it
	/// starts null each time.
	/// </summary>
	object got;

	public EventTests(MainContextFixture fixture) { root = fixture.root; }

	/// <summary>
	/// Runs one engine frame after delivering the event, so the assertions that follow read the
	/// state after that frame.
	/// </summary>
	static void Push(string server, byte code, Dictionary<byte, object> parameters)
	{
		Server.Get(server).Push(new EventData { Code = code, Parameters = parameters });
		EngineHost.RunFrame();
	}

	static FriendListResponse Platoon(params string[] names)
	{
		// The assignment both stores the new platoon in FriendsList.currentPlatoon and returns it;
		// members keep the order of names, each Ready, which the member order asserted later
		// relies on.
		return FriendsList.currentPlatoon = new FriendListResponse(System.Array.ConvertAll(names, n => new PartyStatus { displayName = n, state = State.Ready }));
	}

	[Fact]
	public void PlatoonMemberLeavingIsRemovedAndTheLastLeavingEndsThePlatoon()
	{
		Platoon("Me", "Ann", "Bob");
		((PlatoonMemberLeftEventHandler)EventHandlerBindings.Bound(typeof(axk))).AddObserver(new Provider(), (name, state) => got = name, null);
		// Code 3 carries the leaving member's name under key 1: Me, Ann, Bob becomes Me, Ann.
		Push("social", 3, new Dictionary<byte, object> { { 1, "Bob" } });
		Assert.Equal("Bob", got);
		Assert.Equal(new[] { "Me", "Ann" }, System.Array.ConvertAll(FriendsList.currentPlatoon.GetMembers(), m => m.displayName));
		// With Ann gone only Me is left, and the platoon is then expected to report that it is not
		// a platoon.
		Push("social", 3, new Dictionary<byte, object> { { 1, "Ann" } });
		Assert.False(FriendsList.currentPlatoon.IsInPlatoon());
	}

	[Fact]
	public void PlatoonMemberStatusChangeIsKept()
	{
		Platoon("Me", "Ann");
		((PlatoonMemberStatusHandler)EventHandlerBindings.Bound(typeof(afr))).AddObserver(new Provider(), (name, change) => got = change.previousState, null);
		// Code 4 carries the name under key 1 and the new state as an int under key 3; the
		// callback gets the previous state, Ready from Platoon.
		Push("social", 4, new Dictionary<byte, object> { { 1, "Ann" }, { 3, (int)State.InQueue } });
		// got is cast to object on both sides so the two tuples have the same element types.
		Assert.Equal((State.InQueue, (object)State.Ready), (FriendsList.currentPlatoon.GetMember("Ann").state, got));
	}

	[Fact]
	public void CancelledPlatoonInviteIsForgotten()
	{
		// Set first so that clearing it to null can be seen.
		FriendsList.pendingPlatoonInvite = "invite from Ann";
		((PlatoonInviteCancelledHandler)EventHandlerBindings.Bound(typeof(IEventMarker))).Subscribe(new Provider(), name => got = name, null);
		// The inviter's name comes under key 19 here, not key 1 as in the other social events.
		Push("social", 2, new Dictionary<byte, object> { { 19, "Ann" } });
		Assert.Equal((null, (object)"Ann"), (FriendsList.pendingPlatoonInvite, got));
	}

	[Fact]
	public void FriendInviteAddsAPendingFriend()
	{
		// Emptied so that Assert.Single sees only the friend this invite adds.
		FriendsList.friends = new List<Friend>();
		((FriendInviteEventHandler)EventHandlerBindings.Bound(typeof(FriendInviteReceivedEvent))).Subscribe(new Provider(), invite => got = invite.Name, null);
		var avatar = new Hashtable { { "customAvatar", false }, { "avatarId", 3 } };
		// Name 1, clan 31, an empty byte array 33, online flag 2 and the avatar table 9.
		Push("social", 1, new Dictionary<byte, object> { { 1, "Ann" }, { 31, "Bots" }, { 33, new byte[0] }, { 2, true }, { 9, avatar } });
		Friend ann = Assert.Single(FriendsList.friends);
		Assert.Equal(("Ann", FriendInviteStatus.InvitePending, true, "Bots", (object)"Ann"), (ann.Name, ann.InviteStatus, ann.IsOnline, ann.ClanName, got));
	}

	[Fact]
	public void ConnectionTestTellsObserversTheHostAndSettings()
	{
		root.container.Build<LobbyEventHandler>().AddObserver(new Provider(), (host, config) => got = (host.Address, host.Port, config.Settings["timeout"]), null);
		// Code 11: address under key 6, port under 7, settings table under 23; the callback reads
		// the "timeout" entry back as 9.
		Push("social", 11, new Dictionary<byte, object> { { 6, "test.robots.test" }, { 7, 5070 }, { 23, new Hashtable { { "timeout", 9 } } } });
		Assert.Equal(("test.robots.test", 5070, (object)9), got);
	}

	[Fact]
	public void EnteringBattleFillsTheSessionState()
	{
		// The local player's id is expected to be 7, the entry named "Me", although this user name
		// differs from it in case.
		Authentication.User.Instance().Username = "me";
		// One player entry with every key the handler reads; displayName is the name in upper
		// case.
		Hashtable Player(string name, int id, string leader) => new Hashtable { { "name", name }, { "displayName", name.ToUpper() }, { "head", new byte[0] }, { "config", new byte[0] }, { "partyLeader", leader }, { "playerId", id }, { "flag", false }, { "achievements", new int[0] }, { "guildName", "" }, { "guildRank", 0 }, { "customAvatar", true }, { "clanName", "Bots" } };
		// Code 10: players under key 5, host 6, room id 7, map 8, settings 23, byte arrays under 9
		// and 10.
		Push("social", 10, new Dictionary<byte, object> { { 5, new[] { Player("Me", 7, "Ann"), Player("Ann", 8, "Ann") } }, { 6, "room" }, { 7, 42 }, { 8, "map" }, { 1, 0 }, { 23, new Hashtable() }, { 9, new byte[] { 1 } }, { 10, new byte[] { 1, 2 } } });
		Assert.Equal((7, "room", 42, "map"), (SessionState.LocalPlayerId.Value, SessionState.HostName, SessionState.RoomId.Value, SessionState.MapName));
		Assert.Equal(new HashSet<int> { 7, 8 }, SessionState.KnownPlayerIds);
		Assert.Equal("Bots", SessionState.GetClanInfos()["Ann"].ClanName);
		Assert.True(SessionState.AvatarInfos["Me"].IsCustomAvatar);
		Assert.Equal((0, 0), (SessionState.PlayerDependencies["Me"].Id, SessionState.PlayerDependencies["Ann"].Id));
	}

	[Fact]
	public void SpawnRobotErrorAndExperienceReachTheirSubscribers()
	{
		root.container.Build<SpawnRobotErrorEventHandler>().Subscribe(new Provider(), e => got = e, null);
		// An event with no parameters reaches the subscriber as an empty string.
		Push("singleplayer", 1, new Dictionary<byte, object>());
		Assert.Equal("", got);
		root.container.Build<ExperienceUpdateListener>().Subscribe(new Provider(), xp => got = xp, null);
		Push("singleplayer", 2, new Dictionary<byte, object> { { 8, 1500 } });
		Assert.Equal(1500, got);
	}

	// The client's game entity (a weapon cube with its spin motor) leaves the engines: its motor's start is no longer forwarded.
	[Fact]
	public void UnregisteringClientTellsTheGameServerAndLeavesTheEntitySystem()
	{
		var cube = new GameObject("Client");
		var motor = cube.AddComponent<WeaponSpinMotor>();
		var component = root.container.Inject(new ClientUnregisterComponent());
		// The entity's id is the cube's instance id; the same id is later passed by reference to
		// the start dispatcher.
		int id = cube.GetInstanceID(), forwarded = 0;
		root.enginesRoot.BuildEntity(id, new GameEntityDescriptor2(new object[] { cube.AddComponent<BaseWeaponMonoBehaviour>(), motor, component }));
		motor.GetActionDispatcher().subscribers += (sender, nodeId) => forwarded++;
		// Unregistering is asked for here; the request reaches the game server after the frame
		// below.
		component.SetBool(true);
		EngineHost.RunFrame();
		var game = Server.Get("game").Received;
		// Parameter 244 of the last request the game server received holds the event code.
		Assert.Equal((byte)NetworkEvent.ClientUnregistered, game[game.Count - 1].Parameters[244]);
		motor.GetStartDispatcher().Dispatch(ref id);
		Assert.Equal(0, forwarded);
	}

	// The game server connection opens with the first network event sent; refused while the server is closed and lost
	// when the server drops it, each status change runs the commands of its network event.
	[Fact]
	public void ConnectionStatusChangesRunTheirNetworkEventCommands()
	{
		var game = Server.Get("game");
		// Closed before the first frame, so the first send below fails to connect.
		game.Closed = true;
		EngineHost.RunFrame();
		var commands = root.container.Build<ICommandBuilder>();
		// Each connection event runs a command that writes its text to the chat log, so the log's
		// order is the order of the status changes.
		foreach (var (networkEvent, text) in new[] { (NetworkEvent.OnConnectedToServer, "connected"), (NetworkEvent.OnFailedToConnectToServer, "failed"), (NetworkEvent.OnConnectionLost, "lost") })
			root.container.Build<IMessageBus>().AddCommand(networkEvent, commands.Build<SendMessageCommand>().WithText(text));
		void Send() { root.container.Build<INetworkEventSink>().SendReliable(NetworkEvent.ClientUnregistered, new WeaponTarget(1)); EngineHost.RunFrame(); }
		// Closed: gives "failed". Open on the next send: "connected". Closing after a frame:
		// "lost".
		Send();
		game.Closed = false;
		Send();
		game.Closed = true;
		EngineHost.RunFrame();
		// Opened again so the join message below is received.
		game.Closed = false;
		Assert.Equal(new[] { "failed", "connected", "lost" }, root.container.Build<ChatLog>().messages);
		// Nothing in the fragment joins a room: the test calls the handler as the room's join callback would.
		root.container.Build<NetworkEventHandler>().OnJoinedRoom("room", 2, null);
		EngineHost.RunFrame();
		var room = game.Received[game.Received.Count - 1].Parameters;
		// Expects the room event under 244, 255 as the first int under 252, and the first four
		// bytes under 245 read as Int32 to be 255.
		Assert.Equal(((byte)NetworkEvent.OnConnectedToRoom, 255, 255), (room[244], ((int[])room[252])[0], System.BitConverter.ToInt32((byte[])room[245], 0)));
	}
}
