/*
 * Drives the game's engines through scripted battle scenarios and asserts what reaches components,
 * node databases and the fake servers. Battle pushes the lobby's enter-battle event and spawns
 * machines through the WeaponService spawn event. BattleFixture starts one program per test class,
 * and every EngineTests test shares its root, its servers and the static EngineHost clock. Tests
 * clear Server.Get("game").Received before reading sends, and they restore FixedDeltaTime to 1/60
 * after changing it. AutoHealTests resets all servers and starts its own program so it can
 * register its own settings responses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using GameServer;
using Network.Events;
using Services.Simulation;
using Simulation.Hardware.Weapons;
using Simulation.SinglePlayer;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.ServiceLayer;
using UnityEngine;
using Xunit;

// The lobby's EnterBattle event and machines spawning, as the battle starts them.
internal static class Battle
{
	// The lobby's EnterBattle event (F12) with the players (id, team); the first is the local player, "pilot".
	internal static void Enter(params (int id, byte team)[] players)
	{
		// The username must match the first table entry's name, "pilot", for that entry to count
		// as the local player.
		Authentication.User.Instance().Username = "pilot";
		// Each player becomes one hashtable in argument order. Index 0 is named "pilot" and the
		// rest "p" plus their id, so Enter((1, 1), (2, 2)) yields "pilot" and "p2". All other
		// fields are empty or default values.
		var table = players.Select((p, i) => new Hashtable { { "name", i == 0 ? "pilot" : "p" + p.id }, { "displayName", "" }, { "head", new byte[0] }, { "config", new byte[0] }, { "partyLeader", "" }, { "playerId", p.id }, { "flag", false }, { "achievements", new int[0] }, { "guildName", "" }, { "guildRank", 0 }, { "customAvatar", true } }).ToArray();
		// The team bytes under key 10 follow the same order as the player table, so the table
		// entry at index i belongs to team players[i].team.
		Server.Get("social").Push(new EventData { Code = 10, Parameters = new Dictionary<byte, object> { { 5, table }, { 6, "room" }, { 7, 1 }, { 8, "map" }, { 1, 0 }, { 23, new Hashtable() }, { 9, new byte[0] }, { 10, players.Select(p => p.team).ToArray() } } });
		// The pushed event is only handled on a frame, so running one here lets callers see the
		// battle state as soon as Enter returns.
		EngineHost.RunFrame();
	}

	// A machine of the player spawning with a rigidbody and the given cubes, one on each x of its grid's first row. The game's
	// spawner, which the fragment does not hold, tells it on the WeaponService spawn event, as here.
	internal static MachineSpawnContext Spawn(MainCompositionRoot root, EntityDiedEvent spawned, GameObject machine, params (GameObject cube, PersistentCubeData data)[] cubes)
	{
		// The machine's instance id doubles as the spawn context's entity id, which tests later
		// use as machineId and as the node key.
		var context = spawned.Context = new MachineSpawnContext { EntityId = machine.GetInstanceID(), Root = machine, Parts = new FasterList<ChunkDamageEntry>(), CubeGrid = new GridService() };
		// An existing Rigidbody is reused rather than duplicated, and it becomes the single target
		// entry that modules read as machineRigidbody.
		context.Targets = new List<TargetEntry> { new TargetEntry { Rigidbody = machine.GetComponent<Rigidbody>() ?? machine.AddComponent<Rigidbody>() } };
		for (int i = 0; i < cubes.Length; i++)
		{
			// Grid x starts at 1, so the first cube sits at (1, 0, 0), the position the weapon's
			// gridPosition.x assertion expects.
			var part = new ChunkDamageEntry(new Byte3((byte)(i + 1), 0, 0), cubes[i].data);
			// Parenting puts each cube under the machine before dispatch, so components that
			// search the machine's children can find them.
			cubes[i].cube.transform.parent = machine.transform;
			context.Parts.Add(part);
			context.CubeGrid.SetCube(part.gridPosition, part, cubes[i].cube);
		}
		// Dispatch happens only after every part is in Parts and in the grid, so listeners see the
		// whole machine at once.
		root.container.Build<WeaponService>().DispatchSpawned(spawned);
		return context;
	}
}

// The main scene as the example loads it, the server giving the weapon stats of the items the engine tests build: the
// program asks for them as it starts.
public sealed class BattleFixture : IDisposable
{
	internal readonly MainCompositionRoot root;

	public BattleFixture()
	{
		// Static engine host state is reset before the program starts, so frames and timers left
		// by an earlier fixture do not leak in.
		EngineHost.Reset();
		// Clearing the cached stats forces the starting program to request them from the server
		// instead of reusing an earlier fixture's copy.
		FriendListState.CachedWeaponStats = null;
		// Stats are keyed by the item id's string form, one entry per (category, size) pair in
		// EngineTests.Stats.
		var stats = EngineTests.Stats.ToDictionary(s => EntityDescriptorFactory.GetItemId(s.Item1, s.Item2).ToString(), s => s.Item3);
		// The handler answers operation 47 with the stats under parameter 1, and it is registered
		// before start so the program's start-up request finds it.
		root = MainContextFixture.Start(server => server.On(47, r => new OperationResponse { Parameters = { [1] = stats } }));
	}

	/// <summary>
	/// Resets the host again so the next test class starts from a clean engine state.
	/// </summary>
	public void Dispose() { EngineHost.Reset(); }
}

public class EngineTests : IClassFixture<BattleFixture>
{
	/// <summary>
	/// One root serves every test in the class through IClassFixture, so entities and registrations
	/// built by one test remain for the others.
	/// </summary>
	readonly MainCompositionRoot root;

	public EngineTests(BattleFixture fixture) { root = fixture.root; }

	// The server's weapon stats of the items these tests build.
	internal static readonly (ItemCategory, ItemSize, Hashtable)[] Stats =
	{
		(ItemCategory.LaserCannon, ItemSize.Large, new Hashtable { ["aeroflakProximityDamage"] = 120, ["aeroflakDamageRadius"] = 4, ["aeroflakExplosionRadius"] = 6, ["aeroflakGroundClearance"] = 2, ["aeroflakBuffMaxStacks"] = 5, ["aeroflakBuffDamagePerStack"] = 0.1f, ["aeroflakBuffTimeToExpire"] = 3 }),
		(ItemCategory.ShieldModule, ItemSize.Small, new Hashtable { ["countdownTime"] = 1.5f, ["stunTime"] = 4f, ["stunRadius"] = 30f }),
		(ItemCategory.RocketLauncher, ItemSize.Small, new Hashtable { ["cooldownBetweenShots"] = 0.8f, ["manaCost"] = 12, ["moduleRange"] = 200 }),
		(ItemCategory.Chaingun, ItemSize.Medium, new Hashtable { ["baseInaccuracy"] = 0.5f, ["accuracyDecayTime"] = 2, ["projectileSpeed"] = 300, ["projectileRange"] = 450, ["damageInflicted"] = 90, ["protoniumDamageScale"] = 1.5f, ["shieldDamageScale"] = 0.5f, ["manaCost"] = 3, ["cooldownBetweenShots"] = 0.1f, ["groupFireScales"] = new[] { 1f, 0.7f }, ["smartRotationMaxStacks"] = 4 }),
		(ItemCategory.ShieldModule, ItemSize.Medium, new Hashtable { ["shieldLifetime"] = 8f }),
		(ItemCategory.LaserCannon, ItemSize.Small, new Hashtable { ["cooldownBetweenShots"] = 2f, ["manaCost"] = 20, ["damageInflicted"] = 75 }),
		(ItemCategory.ShieldModule, ItemSize.Large, new Hashtable()),
		(ItemCategory.LaserCannon, ItemSize.Medium, new Hashtable()),
		(ItemCategory.Chaingun, ItemSize.Small, new Hashtable()),
	};

	// Builds an entity as the hardware entity builder does: keyed by its GameObject, from the descriptor its holder hands out.
	void Build(Component part) { root.enginesRoot.BuildEntity(part.gameObject.GetInstanceID(), part.GetComponent<IEntityDescriptorHolder>().BuildDescriptorType(null)); }

	// The engines root's node database, as the game's queryable engines read it.
	IEngineNodeDB Nodes() { var engine = new WeaponStatsEngine3(); root.enginesRoot.AddEngine(engine); return engine.GetNodeDB(); }

	// A cube of the item as a machine prefab holds it, with its entity's descriptor holder H.
	static GameObject Cube<H>(ItemDescriptor item) where H : MonoBehaviour
	{
		// Components are added in this order so H's descriptor finds the weapon view, body,
		// accuracy, speed and aiming parts on the cube when it is built.
		var cube = new GameObject("Weapon");
		cube.AddComponent<BaseWeaponMonoBehaviour>().itemDescriptor = item;
		cube.AddComponent<WeaponView>();
		cube.AddComponent<WeaponBody>();
		cube.AddComponent<WeaponAccuracy>();
		cube.AddComponent<WeaponProjectileSpeed>();
		cube.AddComponent<WeaponAimingMonoBehaviour>();
		cube.AddComponent<H>();
		return cube;
	}

	// The cube of the local player (1), its owner set and its entity built as the hardware entity builder does.
	GameObject Weapon<H>(ItemDescriptor item) where H : MonoBehaviour
	{
		var cube = Cube<H>(item);
		// Sets the owner to player 1 before the entity is built, which the stats tests rely on for
		// the local player's cube.
		cube.GetComponent<BaseWeaponMonoBehaviour>().SetOwner(1, 0, 0, true, true, true);
		// Building the entity is the step that applies the server stats to the cube's components.
		Build(cube.GetComponent<H>());
		return cube;
	}

	[Fact]
	public void CubeTypesTakeTheServerDefinitionsAndClones()
	{
		// Reads the repository the program filled from the server's cube definitions at start-up.
		var cubes = root.container.Build<ICubeTypeRepository>();
		PersistentCubeData laser = cubes.GetCubeTypeData(new CubeTypeID(1)).cubeData, clone = cubes.GetCubeTypeData(new CubeTypeID(0x1f)).cubeData;
		// Type 0x1f is read as a clone that shares the laser's health of 500.
		Assert.Equal((500, 500, 7u, 6), (cubes.GetCubeHealthById(1), clone.health, laser.cpuRating, laser.connectionPoints.Count));
		Assert.True(laser.supportedLegTypes.supports_LEGTYPE_TRACK && laser.supportedLegTypes.supports_LEGTYPE_GRIPPER && !laser.supportedLegTypes.supports_LEGTYPE_WHEEL);
		Assert.Equal((CubeCategory.Weapon, BuildVisibility.Hidden, 0x1fu), (clone.category, cubes.GetBuildVisibility(new CubeTypeID(0x1f)), clone.cubeType.ID));
		Assert.Equal("strCubeGoldLaser", cubes.GetCubeTypeData(new CubeTypeID(0x1f)).nameStrKey);
		Assert.True(!laser.greyOutInTutorial && cubes.IsCubeTypeUnlocked(new CubeTypeID(1)));
		Assert.Contains(new CubeTypeID(0x1f), cubes.GetAllCubeTypeIds());
		// The type is found from a loaded prefab and, for a bare GameObject, from its name, so
		// "Cube40" yields id 40.
		Assert.Equal((1u, 40u), (cubes.GetCubeTypeId(Resources.Load("Laser") as GameObject).ID, cubes.GetCubeTypeId(new GameObject("Cube40")).ID));
		Assert.Equal(ItemSize.Small, cubes.GetItemDescriptorByIndex(EntityDescriptorFactory.GetItemId(ItemCategory.LaserCannon, ItemSize.Small)).itemSize);
	}

	[Fact]
	public void AeroflakStatsReachViewAndBody()
	{
		var cube = Weapon<AeroflakEntityDescriptorHolder>(new ItemDescriptorImpl(ItemCategory.LaserCannon, ItemSize.Large));
		var view = cube.GetComponent<WeaponView>();
		var body = cube.GetComponent<WeaponBody>();
		// Each expected value is the matching aeroflak entry of the large laser's stats, converted
		// to float.
		Assert.Equal((120f, 4f, 6f, 2f), (view.proximityDamage, view.damageRadius, view.explosionRadius, view.groundClearance));
		// Max stacks 5, damage per stack 0.1 and time to expire 3 come from the same server table.
		Assert.Equal((5, 0.1f, 3f), (body.buffMaxStacks, body.buffDamagePerStack, body.buffStackExpireTime));
	}

	[Fact]
	public void EmpStatsReachTheModule()
	{
		var cube = Weapon<FullEntityDescriptorHolder>(new ItemDescriptorImpl(ItemCategory.ShieldModule, ItemSize.Small));
		var body = cube.GetComponent<WeaponBody>();
		// Countdown 1.5, stun 4 and radius 30 are the small shield module's server values.
		Assert.Equal((1.5f, 4f, 30f), (body.countdownTime, body.stunTime, body.stunRadius));
	}

	[Fact]
	public void ItemSlotGetsCooldownManaAndRange()
	{
		var cube = Weapon<FullEntityDescriptorHolder>(new ItemDescriptorImpl(ItemCategory.RocketLauncher, ItemSize.Small));
		var body = cube.GetComponent<WeaponBody>();
		// The rocket's integer mana cost 12 and range 200 arrive as floats on the body.
		Assert.Equal((0.8f, 12f, 200f), (body.cooldown, body.manaCost, body.range));
	}

	[Fact]
	public void WeaponStatsReachAccuracySpeedRangeDamageAndCooldown()
	{
		var cube = Weapon<GameEntityDescriptorHolder>(new ItemDescriptorImpl(ItemCategory.Chaingun, ItemSize.Medium));
		var body = cube.GetComponent<WeaponBody>();
		// Both accuracy values come from the medium chaingun's stats: base inaccuracy 0.5 and
		// decay time 2.
		Assert.Equal((0.5f, 2f), (cube.GetComponent<WeaponAccuracy>().baseInaccuracy, cube.GetComponent<WeaponAccuracy>().accuracyDecayTime));
		Assert.Equal((300f, 450f, 90), (cube.GetComponent<WeaponProjectileSpeed>().projectileSpeed, body.maxRange, body.damage));
		// The expected modifier array holds the server's protonium scale 1.5 and shield scale 0.5
		// among entries of 1.
		Assert.Equal(new[] { 1.5f, 1f, 1f, 1.5f, 0.5f }, body.modifiers);
		// Index 1 of groupFireScales is 0.7, the second entry of the server's array.
		Assert.Equal((3f, 0.1f, 0.7f, 4), (body.manaCost, body.cooldown, body.groupFireScales[1], body.smartRotationMaxStacks));
	}

	[Fact]
	public void ShieldLifetimeComesFromTheMediumShieldStats()
	{
		var cube = Weapon<ShipEntityDescriptorHolder>(new ItemDescriptorImpl(ItemCategory.ShieldModule, ItemSize.Medium));
		Assert.Equal(8f, cube.GetComponent<WeaponBody>().shieldLifetime);
	}

	/// <summary>
	/// A bare entry at (x, 0, 0) with default cube data, used as a pixel key in chunk updates.
	/// </summary>
	static ChunkDamageEntry Cube(byte x) { return new ChunkDamageEntry(new Byte3(x, 0, 0), new PersistentCubeData()); }

	[Fact]
	public void ChunkDamageIsFlushedIntoTheChunkTexturesOncePerFrame()
	{
		var chunk = new GameObject("Chunk").AddComponent<ChunkMeshUpdater>();
		var batcher = root.container.Build<ChunkUpdateBatcher>();
		var hit = new ChunkDamageEvent { chunkMeshUpdater = chunk };
		hit.damagedPixelInfo.Add(Cube(1));
		hit.destroyedPixelInfo.Add(Cube(2));
		// Queueing only records the update, so the textures are still empty right after this call.
		batcher.QueueChunkUpdate(hit);
		Assert.Empty(chunk.damagePixels);
		EngineHost.RunFrame();
		// A damaged cube's pixel and a destroyed cube's pixel are both written at full value 255
		// once the frame flushes the queue.
		Assert.Equal((255, 255), (chunk.damagePixels[new Byte3(1, 0, 0)], chunk.destroyPixels[new Byte3(2, 0, 0)]));
		var repaired = new Svelto.DataStructures.FasterList<ChunkDamageEntry>();
		repaired.Add(Cube(2));
		// A repaired list holding cube 2 and an empty destroyed list reset both of cube 2's pixels
		// to 0 on the next flush.
		batcher.QueueTextureUpdate(chunk.gameObject, repaired, new Svelto.DataStructures.FasterList<ChunkDamageEntry>());
		EngineHost.RunFrame();
		Assert.Equal((0, 0), (chunk.damagePixels[new Byte3(2, 0, 0)], chunk.destroyPixels[new Byte3(2, 0, 0)]));
	}

	[Fact]
	public void HeliumCubesShareTheCountAndStopWhileStunned()
	{
		var machine = new GameObject("Machine");
		var cubes = new CubeAntiGravity[3];
		for (int i = 0; i < 3; i++)
		{
			cubes[i] = new GameObject("Helium").AddComponent<CubeAntiGravity>();
			cubes[i].transform.parent = machine.transform;
		}
		var stuns = new NotificationContext();
		// The ticker finds the helium cubes under the machine and listens for stun notifications
		// through the observer.
		new AntiGravityCubeTicker().Register(machine, root.ticker, new MachineStunnedObserver(stuns));
		EngineHost.RunFrame();
		// After one frame every helium cube holds the shared count, 3.
		Assert.Equal(3, cubes[0].numberHeliumCubes);
		cubes[2].gameObject.SetActive(false);
		EngineHost.RunFrame();
		// Once cube 2 is deactivated the active cubes recount to 2, while the inactive cube keeps
		// its last value of 3.
		Assert.Equal((2, 3), (cubes[0].numberHeliumCubes, cubes[2].numberHeliumCubes));
		var stunned = new MachineStunnedData { isStunned = true };
		// A stun disables the cubes and the following un-stun enables them again.
		stuns.Dispatch(ref stunned);
		Assert.False(cubes[0].enabled);
		stunned.isStunned = false;
		stuns.Dispatch(ref stunned);
		Assert.True(cubes[1].enabled);
	}

	[Fact]
	public void BuildCubesStillCollidingAreRemovedOthersVerified()
	{
		var grid = root.container.Build<GridService>();
		var resolver = root.container.Build<CollisionResolver>();
		var cubes = new GameObject[3];
		for (byte i = 0; i < 3; i++)
		{
			cubes[i] = new GameObject("Cube");
			cubes[i].AddComponent<CubeCollisionCheckerComponent>();
			// Each cube goes into the grid at its own x so the resolver can remove it by cell.
			grid.SetCube(new Byte3(i, 0, 0), new ChunkDamageEntry(new Byte3(i, 0, 0), new PersistentCubeData()), cubes[i]);
		}
		resolver.SetPairCollision(cubes[0], cubes[1], true);
		resolver.SetPairCollision(cubes[0], cubes[2], true);
		// Clearing the 0–2 pair leaves cube 0 colliding only with cube 1.
		resolver.SetPairCollision(cubes[0], cubes[2], false);
		resolver.Enqueue(cubes[0]);
		resolver.Enqueue(cubes[1]);
		// Six frames are given for both queued cubes to be checked.
		EngineHost.RunFrames(6);
		// The test expects the first queued colliding cube to be removed from its cell and listed
		// as invalid, and cube 1 to be moved to the verified layer.
		Assert.Null(grid.GetCell(new Byte3(0, 0, 0)).gameObject);
		Assert.Contains(cubes[0], ((CollisionIndicatorManagementComponent)root.container.Build<ICollisionIndicatorManagementComponent>()).invalidCubes);
		Assert.Equal(CubeCollisionCheckerComponent.VerifiedCollisionLayer, cubes[1].layer);
	}

	[Fact]
	public void RespawnPointIsTheFreeOneOfThePlayersTeamBase()
	{
		Server.Get("game").Received.Clear();
		var teamBase = new GameObject("Base").AddComponent<AttachedWeapon>();
		teamBase.teamId = 1;
		// Three spawn points sit under the team-1 base at x = 0, 20 and 40.
		foreach (float x in new[] { 0f, 20f, 40f })
		{
			var point = new GameObject("Spawn").AddComponent<SpawningPoint>();
			point.transform.parent = teamBase.transform;
			point.transform.position = new Vector3(x, 0, 0);
		}
		var player = new GameObject("Player");
		player.AddComponent<Rigidbody>();
		var target = player.AddComponent<PlayerTarget>();
		target.teamId = 1;
		var bot = new GameObject("Bot").AddComponent<AIAgentData>();
		bot.playerId = 11;
		// The player's machine sits at the origin on the x = 0 point and the bot at (22, 0, 3) is
		// next to the x = 20 point, so only the point at x = 40 stays free.
		bot.transform.position = new Vector3(22, 0, 3);
		Build(teamBase);
		Build(target);
		Build(bot);
		root.container.Build<RespawnRequestObserver>().Dispatch();
		// Parameter 244 holds the network event code and parameter 245 its serialized payload.
		var sent = Server.Get("game").Received[0];
		var given = new SpawnPointData();
		given.Deserialize((byte[])sent.Parameters[245]);
		Assert.Equal((byte)NetworkEvent.FreeRespawnPoint, sent.Parameters[244]);
		Assert.Equal((40f, 1), (given.position.x, given.teamId));
	}

	// A player of the battle whose machine, with a rigidbody, spawns at the given place.
	GameObject Player(int playerId, Vector3 position)
	{
		var machine = new GameObject("Machine");
		machine.transform.position = position;
		// Spawns the machine with no cubes, so only its rigidbody target and entity id matter.
		Battle.Spawn(root, new EntityDiedEvent { targetId = playerId }, machine);
		return machine;
	}

	// The target indicator pool, which the program sets up with the main scene's indicator prefab, and the main camera.
	TargetPool Indicators()
	{
		// The pool needs a camera tagged MainCamera to exist before it is built.
		new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		return root.container.Build<TargetPool>();
	}

	[Fact]
	public void TargetIndicatorsFollowTheirTargets()
	{
		Battle.Enter((1, 1), (2, 2));
		var local = Player(1, Vector3.zero);
		var target = Player(2, new Vector3(0, 0, 10));
		var pool = Indicators();
		// The map pairs target 2 with player 1, so the arrow appears on the local machine and
		// points at player 2.
		pool.SyncTargets(new Dictionary<int, int> { { 2, 1 } });
		var arrow = local.transform.Find("TargetIndicator");
		Assert.True(arrow.gameObject.activeSelf);
		// With the target at (0, 0, 10) the arrow faces +z, and after the move to (10, 0, 0) and
		// one frame it faces +x.
		Assert.Equal(1f, arrow.forward.z, 3);
		target.transform.position = new Vector3(10, 0, 0);
		EngineHost.RunFrame();
		Assert.Equal(1f, arrow.forward.x, 3);
		// An empty map hides every indicator shown before.
		pool.SyncTargets(new Dictionary<int, int>());
		Assert.False(arrow.gameObject.activeSelf);
	}

	[Fact]
	public void RocketChargeSetsTheChargeSoundsTargetsAndPickupInfo()
	{
		Battle.Enter((1, 1), (3, 2));
		var local = Player(1, Vector3.zero);
		Player(3, new Vector3(0, 0, 10));
		Indicators();
		var sounds = Fabric.EventManager.Instance;
		var pickups = new List<BlockInfo>();
		root.container.Build<ItemEventBus>().Notify += (ref BlockInfo info) => pickups.Add(info);
		var charges = root.container.Build<RocketChargeController>();
		// Player 3 picks up a level-3 charge, which starts the level-3 charge sound, publishes a
		// pickup and shows the target indicator.
		charges.ApplyItemPickup(3, 1, 3, new Byte3(1, 2, 3), ItemCategory.RocketLauncher);
		Assert.True(sounds.IsEventActive("RocketCharge_Level3", null));
		// The pickup's Z holds the local machine's instance id.
		Assert.Equal((3, 1, local.GetInstanceID(), true), (pickups[0].X, pickups[0].Y, pickups[0].Z, pickups[0].IsVisible));
		Assert.True(local.transform.Find("TargetIndicator").gameObject.activeSelf);
		EngineHost.FixedDeltaTime = 1f;
		// Four frames of one second each are run, and the charge time parameter is expected to
		// read 3.
		EngineHost.RunFrames(4);
		EngineHost.FixedDeltaTime = 1f / 60f;
		Assert.Equal(3f, sounds.Parameters[("RocketCharge_Level3", "ChargeTime", null)]);
		// Removing player 3 drops the charge back to level 0 and hides the indicator.
		root.container.Build<EventDispatcher>().DispatchPlayerRemoved(3);
		Assert.True(sounds.IsEventActive("RocketCharge_Level0", null));
		Assert.False(sounds.IsEventActive("RocketCharge_Level3", null));
		Assert.False(local.transform.Find("TargetIndicator").gameObject.activeSelf);
	}

	[Fact]
	public void CrosshairIsUnavailableDuringCooldownAndWithoutPower()
	{
		var laser = new ItemDescriptorImpl(ItemCategory.LaserCannon, ItemSize.Small);
		Weapon<GameEntityDescriptorHolder>(laser);
		var power = new GameObject("Hud").AddComponent<PowerBar>();
		power.power = 50;
		Build(power);
		var crosshair = root.container.Build<CrosshairState>();
		// Selecting the small laser for slot 0 lets activation find its cooldown of 2 s and mana
		// cost of 20.
		root.container.Build<ItemSelectionService>().SelectItem(0, laser);
		int player = 1;
		float start = Time.realtimeSinceStartup;
		root.container.Build<ItemActivatedObservable>().Dispatch(ref player);
		Assert.True(crosshair.noFire);
		// Frames run until firing is allowed again, capped at 200 frames.
		EngineHost.RunUntil(() => !crosshair.noFire, 200);
		// The measured wait must match the laser's 2 s cooldown.
		Assert.InRange(Time.realtimeSinceStartup - start, 2f, 2.1f);
		// A power of 5 is below the laser's mana cost of 20, so firing is blocked, and a power of
		// 40 covers it again.
		power.power = 5;
		EngineHost.RunFrame();
		Assert.True(crosshair.noFire);
		power.power = 40;
		EngineHost.RunFrame();
		Assert.False(crosshair.noFire);
	}

	[Fact]
	public void FirstItemActiveAndNoneActiveAreTold()
	{
		var shield = new ItemDescriptorImpl(ItemCategory.ShieldModule, ItemSize.Large);
		var crosshair = root.container.Build<CrosshairState>();
		var first = Weapon<FullEntityDescriptorHolder>(shield).GetComponent<WeaponBody>().GetActiveDispatcher();
		var second = Weapon<FullEntityDescriptorHolder>(shield).GetComponent<WeaponBody>().GetActiveDispatcher();
		root.container.Build<ItemSelectionService>().SelectItem(0, shield);
		// Activating the first item sets noFire.
		first.value = true;
		Assert.True(crosshair.noFire);
		crosshair.noFire = false;
		// The flag was cleared by hand, so it stays false only if the second item going active
		// while the first is active reports nothing.
		second.value = true;
		first.value = false;
		Assert.False(crosshair.noFire);
		crosshair.noFire = true;
		// The flag was set to true by hand, so it reads false only if the last active item going
		// inactive is reported.
		second.value = false;
		Assert.False(crosshair.noFire);
	}

	[Fact]
	public void DataIsFreshForTenSecondsAfterBattleEvents()
	{
		var gate = (ReadinessGate)root.container.Build<IRequestPolicy>();
		int ready = 0, changed = 0;
		gate.AddReadyHandler(() => ready++);
		gate.AddDataHandler(() => changed++);
		Battle.Enter((1, 1), (2, 2));
		Player(2, Vector3.zero);
		// A single 11-second frame lets the freshness window lapse, so a refresh is due.
		EngineHost.FixedDeltaTime = 11f;
		EngineHost.RunFrame();
		EngineHost.FixedDeltaTime = 1f / 60f;
		Assert.True(gate.ShouldRefresh());
		// A hit by the local player marks the data fresh again.
		root.container.Build<EventDispatcher>().DispatchChunkDamage(new ChunkDamageEvent { shotByLocalPlayer = true, playerHit = 2 });
		Assert.False(gate.ShouldRefresh());
		((PlayerDeathNotifier)root.container.Build<IIntBoolEvents>()).Notify(4, true);
		// The player death notification for player 4 makes a refresh due again, and the local
		// entity's death then marks the data fresh.
		Assert.True(gate.ShouldRefresh());
		root.container.Build<WeaponService>().DispatchEntityDied(1);
		Assert.False(gate.ShouldRefresh());
		root.container.Build<EquipmentModel>().Reload();
		root.container.Build<EquipmentModel>().Reload();
		// Two reloads together with the battle events are expected to give three ready calls but
		// one data change.
		Assert.Equal((3, 1), (ready, changed));
	}

	[Fact]
	public void BuildServicesFollowPlacedRemovedAndMovedCubes()
	{
		var cubes = root.container.Build<NodeRepository>();
		var board = root.container.Build<CubeCategoryCounts>();
		var extent = root.container.Build<MachineExtent>();
		// Cubes are placed at (x, 1, 2) with cube type 7, so every one of them is counted under
		// the same type.
		ChunkDamageEntry Place(byte x, CubeCategory category)
		{
			var entry = new ChunkDamageEntry(new Byte3(x, 1, 2), new PersistentCubeData { category = category, cubeType = new CubeTypeID(7) });
			cubes.AddEntry(entry, new GameObject("Cube"));
			return entry;
		}
		// The load event comes before the count is read, and before keeps whatever chassis count
		// the shared fixture already holds.
		root.container.Build<MachineLoadEvents>().Dispatch(3);
		int before = board.counts.GetValueOrDefault(CubeCategory.Chassis);
		var chassis = Place(10, CubeCategory.Chassis);
		Place(14, CubeCategory.Chassis);
		Place(12, CubeCategory.Weapon);
		Assert.Equal((before + 2, 1, 3), (board.counts[CubeCategory.Chassis], board.counts[CubeCategory.Weapon], root.container.Build<CubesByType>().cubes[new CubeTypeID(7)].Count));
		cubes.RemoveEntry(chassis);
		// Removing the chassis at x = 10 lowers the chassis count and the type-7 list by one each.
		Assert.Equal((before + 1, 2), (board.counts[CubeCategory.Chassis], root.container.Build<CubesByType>().cubes[new CubeTypeID(7)].Count));
		root.container.Build<PieceGroupMover>().MoveGroup(root.container.Build<GridService>().GetEntries(), new Int3(0, 5, 0));
		// Moving the remaining cubes at x = 12 and 14 by (0, 5, 0) gives an extent of x 12 to 14
		// and a top y of 1 + 5 = 6.
		Assert.Equal((12, 14, 6), (extent.min.x, extent.max.x, extent.max.y));
	}

	[Fact]
	public void SelectedItemSetsTheAIAgentsWeaponCategory()
	{
		var selection = root.container.Build<ItemSelectionService>();
		var bot = new GameObject("Bot").AddComponent<AIAgentData>();
		bot.playerId = 12;
		// The selection is made before the bot's entity exists, and building the entity applies
		// it.
		selection.SelectItem(bot.gameObject.GetInstanceID(), new ItemDescriptorImpl(ItemCategory.Chaingun, ItemSize.Small));
		Build(bot);
		Assert.Equal(ItemCategory.Chaingun, bot.itemCategory);
		// Once the entity exists, a new selection updates the bot directly.
		selection.SelectItem(bot.gameObject.GetInstanceID(), new ItemDescriptorImpl(ItemCategory.RocketLauncher, ItemSize.Small));
		Assert.Equal(ItemCategory.RocketLauncher, bot.itemCategory);
	}

	[Fact]
	public void ItemActivationCommandTellsTheActivatingPlayer()
	{
		var activated = new List<int>();
		root.container.Build<ItemActivatedObservable>().Notify += (ref int player) => activated.Add(player);
		// The command takes its data through Inject before Execute, and observers receive the
		// injected player id 6.
		root.container.Build<ICommandBuilder>().Build<ActivateItemCommand>().Inject(new ItemActivation { playerId = 6 }).Execute();
		Assert.Equal(new[] { 6 }, activated);
	}

	[Fact]
	public void ModelFactoryBuildsTheClockCycleAwardCommand()
	{
		Server.Get("game").Received.Clear();
		var award = root.container.Build<ModelFactory>().CreateAwardCommand();
		// Execution only queues the award, and the frame that follows sends it to the game server.
		award.SetParameters(5, 9, 3, BuildModeType.Recon);
		award.Execute();
		EngineHost.RunFrame();
		var sent = Server.Get("game").Received[0];
		var cycles = new ClockCyclesAwardData(0, 0f);
		cycles.Deserialize((byte[])sent.Parameters[245]);
		Assert.Equal((byte)NetworkEvent.AwardClockCyclesRequest, sent.Parameters[244]);
		// The request carries player 5 and the build mode; the expected clock cycles are 7.5.
		Assert.Equal((5, 7.5f, BuildModeType.Recon), (cycles.playerId, cycles.clockCycles, cycles.buildModeType));
	}

	[Fact]
	public void SpawnedMachineWithAModuleAWeaponAndAMovementPartIsBuiltWhole()
	{
		Battle.Enter((1, 2));
		var machine = new GameObject("Machine");
		var raycast = machine.AddComponent<WeaponRaycast>();
		(GameObject, PersistentCubeData) Item(GameObject cube, ItemDescriptor item) { return (cube, new PersistentCubeData { itemData = item }); }
		// Both weapons use the turret holder, unlike the Weapon helper's cubes, and get their
		// owner from the spawn rather than from SetOwner.
		var laser = Cube<TurretEntityDescriptorHolder>(new ItemDescriptorImpl(ItemCategory.LaserCannon, ItemSize.Small));
		var chaingun = Cube<TurretEntityDescriptorHolder>(new ItemDescriptorImpl(ItemCategory.Chaingun, ItemSize.Small));
		var module = new GameObject("Module").AddComponent<Simulation.Hardware.BaseModuleMonoBehaviour>();
		module.itemDescriptor = new ModuleItem(ItemCategory.ShieldModule, ItemSize.Medium);
		module.gameObject.AddComponent<WeaponBody>();
		module.gameObject.AddComponent<FullEntityDescriptorHolder>();
		var booster = new GameObject("Booster").AddComponent<Simulation.BaseBoosterMonobehaviour>();
		var wheel = new GameObject("Wheel").AddComponent<Simulation.Hardware.Movement.MovementPartOwnerComponentImplementor>();
		wheel.gameObject.AddComponent<ForcePart>();
		// Five parts are spawned at grid x 1 to 5: the laser, the chaingun, the shield module, the
		// booster and the wheel, which has no item data.
		var context = Battle.Spawn(root, new EntityDiedEvent { targetId = 1, IsMainPlayer = true }, machine, Item(laser, laser.GetComponent<BaseWeaponMonoBehaviour>().itemDescriptor),
			Item(chaingun, chaingun.GetComponent<BaseWeaponMonoBehaviour>().itemDescriptor), Item(module.gameObject, module.itemDescriptor), Item(booster.gameObject, new BoosterItem(ItemCategory.NotAWeapon, ItemSize.Small)), (wheel.gameObject, new PersistentCubeData()));
		var gun = laser.GetComponent<BaseWeaponMonoBehaviour>();
		// The laser takes player 1, team 2 from Enter, the machine's entity id, its local and ally
		// flags and grid x 1.
		Assert.Equal((1, 2, context.EntityId, true, true, 1), (gun.playerId, gun.teamId, gun.machineId, gun.isLocalPlayer, gun.isAlly, gun.gridPosition.x));
		// The aiming component is handed the raycast found on the machine root.
		Assert.Same(raycast, laser.GetComponent<WeaponAimingMonoBehaviour>().weaponRaycast);
		var nodes = Nodes();
		Assert.True(nodes.QueryNode<PlacementData2>(laser.GetInstanceID(), out _) && nodes.QueryNode<PlacementData2>(chaingun.GetInstanceID(), out _));
		// The machine itself and the module and wheel parts each get nodes keyed by their instance
		// ids.
		Assert.True(nodes.QueryNode<ack>(context.EntityId, out _) && nodes.QueryNode<ItemSlotNode>(module.gameObject.GetInstanceID(), out _) && nodes.QueryNode<LiftPartAudioNode>(wheel.gameObject.GetInstanceID(), out _));
		Assert.Equal((1, context.Targets[0].Rigidbody), (module.playerId, module.machineRigidbody));
		Assert.Equal((1, context.EntityId, true), (booster.playerId, wheel.machineId, wheel.isLocalPlayer));
	}

	[Fact]
	public void ShotsSpreadWithinTheAccuracyConeFromTheCurrentBarrel()
	{
		var cube = Weapon<GameEntityDescriptorHolder>(new ItemDescriptorImpl(ItemCategory.LaserCannon, ItemSize.Medium));
		var aiming = cube.GetComponent<WeaponAimingMonoBehaviour>();
		aiming.aimPoint = new Vector3(0, 0, 100);
		var barrels = new[] { new GameObject("Barrel"), new GameObject("Barrel") };
		barrels[1].transform.position = new Vector3(1, 2, 3);
		aiming.fireLocators = new[] { barrels[0].transform, barrels[1].transform };
		// Fire locator 1 is the barrel at (1, 2, 3), which GetMuzzlePosition returns.
		aiming.currentFireLocator = 1;
		cube.GetComponent<WeaponAccuracy>().totalAccuracy = 5f;
		var node = Nodes().QueryNode<ProgressNode>(cube.GetInstanceID());
		float widest = 0f;
		// 200 aim directions are sampled, keeping the widest angle from forward in degrees.
		for (int i = 0; i < 200; i++)
			widest = System.Math.Max(widest, (float)(System.Math.Acos(Vector3.Dot(Vector3.forward, AimDirectionHelper.GetAimDirection(Vector3.zero, node))) * 180 / System.Math.PI));
		// With total accuracy 5 the widest sample is expected to be at least 1 degree, which shows
		// spread happens, and at most 5.01 degrees, a small margin over the cone.
		Assert.InRange(widest, 1f, 5.01f);
		Assert.Equal(new Vector3(1, 2, 3), AimDirectionHelper.GetMuzzlePosition(aiming));
	}

	[Fact]
	public void SpawnedWeaponHitsTheCubeHitWithTheServersDamage()
	{
		Battle.Enter((1, 1), (8, 2));
		var laser = Cube<TurretEntityDescriptorHolder>(new ItemDescriptorImpl(ItemCategory.LaserCannon, ItemSize.Small));
		Battle.Spawn(root, new EntityDiedEvent { targetId = 1 }, new GameObject("Shooter"), (laser, new PersistentCubeData { itemData = laser.GetComponent<BaseWeaponMonoBehaviour>().itemDescriptor }));
		var target = new GameObject("Target");
		target.transform.position = new Vector3(0, 0, 50);
		// The target machine holds one type-4 cube, which the hit below names by its grid cell.
		var hit = Battle.Spawn(root, new EntityDiedEvent { targetId = 8 }, target, (new GameObject("Cube"), new PersistentCubeData { cubeType = new CubeTypeID(4) }));
		Server.Get("game").Received.Clear();
		var aim = laser.GetComponent<WeaponAimingMonoBehaviour>();
		// A hit is recorded in the next free slot, with hitCount advanced past it, before the hits
		// are dispatched.
		aim.hits[aim.hitCount++] = new CastHit { hit = true, targetType = TargetType.Player, targetId = hit.EntityId, point = new Vector3(1, 2, 53), cube = new HitCube { cell = hit.Parts[0].gridPosition } };
		int id = laser.GetInstanceID();
		aim.GetHitsDispatcher().Dispatch(ref id);
		EngineHost.RunFrame();
		var sent = Server.Get("game").Received[0];
		var attack = new ShotDamageData();
		attack.Deserialize((byte[])sent.Parameters[245]);
		Assert.Equal((byte)NetworkEvent.HitPlayer, sent.Parameters[244]);
		// Damage 75 is the small laser's server damage, sent against the struck cube's type 4.
		Assert.Equal((1, ItemCategory.LaserCannon, 4, 75), (attack.shooterId, attack.item.itemCategory, attack.blocks[0].CubeTypeId, attack.blocks[0].Damage));
		// The offset is the hit point measured from the struck cell's world position on the
		// target's rigidbody.
		Assert.Equal(new Vector3(1, 2, 53) - GridCoordinates.CellToWorld(attack.blocks[0].Cell, target.GetComponent<Rigidbody>(), TargetType.Player), attack.offset);
	}

	[Fact]
	public void SpawnedAIBotsGetAControllerAndAnEntity()
	{
		Battle.Enter((1, 1), (3, 1));
		var machine = new GameObject("Bot");
		var wrapper = new GameObject("AI").AddComponent<AIInputWrapper>();
		wrapper.transform.parent = machine.transform;
		var spawned = Battle.Spawn(root, new EntityDiedEvent { targetId = 3, IsAIBot = true, BotName = "Rusty" }, machine);
		// Spawning with IsAIBot registers an AI controller under the machine's entity id, bound to
		// the machine and its AIInputWrapper child.
		var bot = (AIBotController)root.container.Build<MechInputManager>().inputHandlers[spawned.EntityId];
		Assert.Equal((spawned.EntityId, machine, wrapper), (bot.id, bot.root, bot.input));
		var node = Nodes().QueryNode<AIBotNode>(spawned.EntityId);
		Assert.Equal("Rusty", node.name.name);
		Assert.Same(bot, node.controller);
		// The same player spawning as the main player gets the shared input device source as its
		// handler.
		var main = Battle.Spawn(root, new EntityDiedEvent { targetId = 3, IsMainPlayer = true }, new GameObject("Machine"));
		Assert.Same(root.container.Build<InputDeviceSource>(), root.container.Build<MechInputManager>().inputHandlers[main.EntityId]);
	}

	[Fact]
	public void ReconHitsEarnClockCyclesByTheStreak()
	{
		Battle.Enter((1, 1), (4, 2));
		Player(4, Vector3.zero);
		Server.Get("game").Received.Clear();
		var events = root.container.Build<EventDispatcher>();
		void Hit(bool kills) { events.DispatchChunkDamage(new ChunkDamageEvent { shotByLocalPlayer = true, shooterId = 1, playerHit = 4, damage = 20, machineDestroyed = kills }); }
		// The local player's hits on player 4 earn 50, then 100 for the next hit in a row. The
		// local entity's death resets the streak back to 50, and a world switch resets it again,
		// giving 50, 100, 50, 50.
		Hit(true);
		Hit(false);
		root.container.Build<WeaponService>().DispatchEntityDied(1);
		Hit(true);
		root.container.Build<WorldSwitchInfo>().SwitchTo(new MatchParameters("Test", false));
		Hit(false);
		EngineHost.RunFrame();
		// Each received message's payload is read back as an award, keeping only its clock cycles.
		var cycles = Server.Get("game").Received.ConvertAll(r => { var award = new ClockCyclesAwardData(0, 0f); award.Deserialize((byte[])r.Parameters[245]); return award.clockCycles; });
		Assert.Equal(new[] { 50f, 100f, 50f, 50f }, cycles);
	}
}

public class AutoHealTests
{
	/// <summary>
	/// Builds the settings response, with the wait under parameter 1 and the full-heal value under
	/// parameter 2.
	/// </summary>
	static OperationResponse Settings(float wait, float fullHeal)
	{
		var o = new OperationResponse();
		o.Parameters[1] = wait;
		o.Parameters[2] = fullHeal;
		return o;
	}

	[Fact]
	public void AIBotsHealAfterTheWaitOnceHit()
	{
		// Clears every server so the handlers registered below are the ones the new program finds
		// at start-up.
		Server.ResetAll();
		var ws = Server.Get("webservices");
		// Both operations answer with the same settings, a 2 s wait and a full-heal value of 1.
		ws.On(186, r => Settings(2f, 1f));
		ws.On(183, r => Settings(2f, 1f));
		using var program = new MainContextFixture();
		var root = program.root;
		Battle.Enter((1, 1), (5, 2));
		// 100 cubes of health 10 give the bot a total of 1000.
		var cubes = Enumerable.Range(0, 100).Select(i => (new GameObject("Cube"), new PersistentCubeData { cubeType = new CubeTypeID(3), health = 10 })).ToArray();
		var machine = Battle.Spawn(root, new EntityDiedEvent { targetId = 5 }, new GameObject("Bot"), cubes);
		var player = new GameObject("Player").AddComponent<PlayerTarget>();
		player.playerId = 1;
		var bot = new GameObject("Bot").AddComponent<AIAgentData>();
		(bot.playerId, bot.machineId) = (5, machine.EntityId);
		root.enginesRoot.BuildEntity(1, player.BuildDescriptorType(null));
		root.enginesRoot.BuildEntity(2, bot.BuildDescriptorType(null));
		// Five half-second frames let the spawned machine settle before the hit.
		EngineHost.FixedDeltaTime = 0.5f;
		EngineHost.RunFrames(5);
		var hit = new ChunkDamageEvent { playerHit = 5, damage = 500 };
		// Destroying half of the parts, 50 cubes, leaves a health of 500.
		for (int i = 0; i < 50; i++) hit.destroyedPixelInfo.Add(machine.Parts[i]);
		root.container.Build<EventDispatcher>().DispatchChunkDamage(hit);
		// Three frames are 1.5 s, still inside the 2 s wait, so no healing has happened yet.
		EngineHost.RunFrames(3);
		var stats = root.container.Build<PlayerStats2>();
		Assert.Equal(500f, stats.GetHealthOfTarget(TargetType.Player, 5));
		// Two more frames bring the total to 2.5 s after the hit, so the bot is expected back at
		// full 1000 health with its destroyed-block list emptied.
		EngineHost.RunFrames(2);
		EngineHost.FixedDeltaTime = 1f / 60f;
		Assert.Equal(1000f, stats.GetHealthOfTarget(TargetType.Player, 5));
		Assert.Empty(root.container.Build<TargetFinder>().destroyedBlocks[machine.EntityId]);
	}
}
