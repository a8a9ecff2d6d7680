/*
 * Tests small utilities on their own. Payload classes are serialized and rebuilt from their bytes,
 * then compared field by field. Registries, timers, value wrappers, weak keys and the cube graph
 * and grid helpers are driven through their public calls. xUnit builds a new UtilityTests instance
 * for each test, so the constructor's reset gives every test a fresh engine, and a few tests open
 * their own MainContextFixture for injection. The static Cube helper builds the entries used by
 * both classes, and UtilityContextTests reads what a battle sends to the "game" server stub.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Mothership;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;
using Xunit;

public class UtilityTests
{
	public UtilityTests() { EngineHost.Reset(); }

	[Fact]
	public void OperationPayloadRoundTrips()
	{
		// Two entries, a mode and a multiplier go in. The count check shows that no entry is added
		// or lost on the way back.
		var sent = new SerializableOperation(new Dictionary<uint, uint> { { 7, 3 }, { 9, 1 } }, BuildModeType.SendBlueprint, 1.5f);
		var got = new SerializableOperation(sent.Serialize());
		Assert.Equal(BuildModeType.SendBlueprint, got.GetMode());
		Assert.Equal(1.5f, got.GetMultiplier());
		Assert.Equal(3u, got.GetEntries()[7]);
		Assert.Equal(2, got.GetEntries().Count);
	}

	[Fact]
	public void SmallPayloadsRoundTrip()
	{
		// Each payload is built, serialized and rebuilt from its bytes. A negative amount such as
		// -300 and a nested dictionary must survive the round trip as well.
		var size = new SizeData(new SizeData(2.5f, 4f).Serialize());
		Assert.Equal((2.5f, 4f), (size.width, size.height));
		Assert.Equal(200, new IntegerPayload(new IntegerPayload(200).Serialize()).GetValue());
		Assert.Equal(17, new ByteValueData(new ByteValueData(17).Serialize()).GetValue());
		var stat = new InGameStatCommand(new InGameStatCommand(3, InGameStatId.DestroyedCubesInProtection, 40u, 90u).Serialize());
		Assert.Equal((3, 40u, 90u), (stat.GetSlot(), stat.GetValue(), stat.GetMaximum()));
		var spin = new WeaponSpinCommand(new WeaponSpinCommand(5, 8, 0.25f, 2f).Serialize()).Parameters;
		Assert.Equal((5, 8, 0.25f, 2f), (spin.CreatureId, spin.EventId, spin.LerpTime, spin.LerpDuration));
		var state = new PlayerStatePacket(new PlayerStatePacket(2, -300).Serialize());
		Assert.Equal((2, -300), (state.kind, state.amount));
		var map = new NestedMapPacket(new NestedMapPacket(new Dictionary<int, Dictionary<uint, uint>> { { 4, new Dictionary<uint, uint> { { 11, 2 } } } }).Serialize());
		Assert.Equal(2u, map.GetEntries()[4][11]);
	}

	[Fact]
	public void CubeSnapshotPacksPositionRotationAndScale()
	{
		var rotation = Quaternion.Euler(0f, 90f, 0f);
		var got = new CubeSnapshot(new CubeSnapshot(2, 6, new Vector3(1.5f, -20f, 300f), rotation, "Crate", 4, Vector3.one).Serialize());
		Assert.Equal((2, 6, "Crate", 4), (got.Kind, got.Slot, got.Label, got.Quantity));
		// Position is compared at 0 and 1 decimals and rotation and scale at 3. The packed form
		// therefore only needs to keep position to that precision.
		Assert.Equal(300f, got.Position.z, 0);
		Assert.Equal(-20f, got.Position.y, 1);
		Assert.Equal(rotation.y, got.Rotation.y, 3);
		Assert.Equal(rotation.w, got.Rotation.w, 3);
		Assert.Equal(1f, got.Scale.x, 3);
	}

	[Fact]
	public void PlacementAndSyncPayloadsKeepTwoDecimals()
	{
		var placement = new PlacementData();
		placement.Set(new Vector3(1.234f, -5.5f, 0f), Vector3.up, 3, 2, new Byte3(10, 20, 30));
		var got = new PlacementData(placement.Serialize());
		// 1.234 comes back as 1.23 even when compared at three decimals, so only two decimals are
		// kept, while -5.5 survives exactly.
		Assert.Equal(1.23f, got.Position.x, 3);
		Assert.Equal(-5.5f, got.Position.y, 3);
		Assert.Equal((3, 2, (byte)20), (got.GroupId, got.Level, got.Tint.y));
		var sync = new SyncSnapshot(new byte[37]) { Sequence = 9, Duration = 0.5f, Weight = 2f, Opacity = 1f };
		// Only Positions[1] and the first two rotations are set, and only Rotations[0] is compared
		// after the round trip.
		sync.Positions[1] = new Vector3(3.21f, 0f, -1f);
		sync.Rotations[0] = sync.Rotations[1] = Quaternion.Euler(30f, 0f, 0f);
		var back = new SyncSnapshot(sync.Serialize());
		Assert.Equal((9, 0.5f, 2f, 1f), (back.Sequence, back.Duration, back.Weight, back.Opacity));
		Assert.Equal(3.21f, back.Positions[1].x, 3);
		Assert.Equal(sync.Rotations[0].x, back.Rotations[0].x, 3);
	}

	[Fact]
	public void PageNameRegistryMatchesNamesIgnoringCaseAndCachesRemoved()
	{
		var registry = new PageNameRegistry();
		registry.AddName(1, "Garage");
		// Names match regardless of case. After removal the live lookup fails, but GetCachedName
		// still returns the removed name.
		Assert.True(registry.ContainsName("GARAGE"));
		registry.RemoveName(1);
		Assert.False(registry.TryGetName(1, out _));
		Assert.Equal("Garage", registry.GetCachedName(1));
	}

	[Fact]
	public void SpikeDetectorThrottlesFourCallsWithinFourSeconds()
	{
		// Three calls pass and the fourth is refused. It is still refused 60 frames later, and
		// calls pass again after 660 more frames. The counts rely on the constructor's engine
		// reset.
		Assert.True(SpikeDetector.CanProceed());
		Assert.True(SpikeDetector.CanProceed());
		Assert.True(SpikeDetector.CanProceed());
		Assert.False(SpikeDetector.CanProceed());
		EngineHost.RunFrames(60);
		Assert.False(SpikeDetector.CanProceed());
		EngineHost.RunFrames(11 * 60);
		Assert.True(SpikeDetector.CanProceed());
	}

	[Fact]
	public void GhostCubeEventsReachListenersUntilRemoved()
	{
		var events = new GhostCubeEvents { ghostObject = new GameObject("ghost") };
		GameObject seen = null;
		// The listener receives the raised child and the ghost. The test keeps the second
		// argument, which is the events' ghostObject, not the child passed in.
		Action<GameObject, GameObject> listener = (child, ghost) => seen = ghost;
		events.AddGameObjectListener(listener);
		events.RaiseGameObjectEvent(new GameObject("child"));
		Assert.Same(events.ghostObject, seen);
		// Removing the same delegate instance stops delivery, so the second raise leaves seen
		// null.
		events.RemoveGameObjectListener(listener);
		seen = null;
		events.RaiseGameObjectEvent(new GameObject("child"));
		Assert.Null(seen);
		GhostCube contracted = null;
		events.AddGhostCubeListener(c => contracted = c);
		var cube = new GhostCube();
		events.RaiseGhostCubeEvent(cube);
		Assert.Same(cube, contracted);
	}

	[Fact]
	public void InputMaskDisablesPerCategoryAndBlocksUnsetActions()
	{
		var state = new InputMaskState();
		IInputMask mask = state;
		// Disabling action 2 in one category leaves the same action enabled in another category.
		mask.DisableAction(InputMask.UserInputCategory.EditingInputAxis, 2);
		Assert.False(state.IsEnabled(InputMask.UserInputCategory.EditingInputAxis, 2));
		Assert.True(state.IsEnabled(InputMask.UserInputCategory.BuildModeInputAxis, 2));
		// Rejecting by default turns off actions that were never set, while an explicit
		// EnableAction still turns one on.
		mask.SetRejectByDefault(true);
		Assert.False(state.IsEnabled(InputMask.UserInputCategory.GUIShortcutInputAxis, 1));
		mask.EnableAction(InputMask.UserInputCategory.GUIShortcutInputAxis, 1);
		Assert.True(state.IsEnabled(InputMask.UserInputCategory.GUIShortcutInputAxis, 1));
	}

	[Fact]
	public void FormattedExceptionNamesItsCode()
	{
		// The message joins the code and the text as "Error 42: disk full".
		Assert.Equal("Error 42: disk full", new FormattedException(42, "disk full").Message);
	}

	[Fact]
	public void ValueWrappersConvertByTypeCode()
	{
		var level = new IntValue();
		level.SetName("quality");
		// Friday is 5, so the int wrapper holds 5. Copying it into an EnumWrapper gives Friday and
		// also copies the name, which Clone keeps.
		level.SetValue((int)DayOfWeek.Friday);
		var day = new EnumWrapper(DayOfWeek.Monday);
		day.CopyFrom(level);
		Assert.Equal(DayOfWeek.Friday, day.GetEnum());
		Assert.Equal("quality", ((EnumWrapper)day.Clone()).GetName());
		var port = new UShortValue();
		port.CopyFrom(day);
		// Copying the enum into a ushort gives its number, 5. A boxed long of 8080 is then
		// converted into the ushort range.
		Assert.Equal((ushort)5, port.GetValue());
		port.SetBoxedValue(8080L);
		Assert.Equal((ushort)8080, port.GetValue());
		// A bool source cannot be converted to an enum and throws ArgumentOutOfRangeException.
		Assert.Throws<ArgumentOutOfRangeException>(() => day.CopyFrom(new BoolValue()));
		var (f, d, text) = (new FloatValue(), new DoubleValue(), new StringValue());
		f.SetValue(2f);
		d.SetValue(3.0);
		text.SetValue("Sunday");
		// Float 2 and double 3 map by number to Tuesday and Wednesday, while the string "Sunday"
		// is matched by name.
		Assert.Equal(DayOfWeek.Tuesday, ((EnumWrapper)day.CopyFrom(f)).GetEnum());
		Assert.Equal(DayOfWeek.Wednesday, ((EnumWrapper)day.CopyFrom(d)).GetEnum());
		Assert.Equal(DayOfWeek.Sunday, ((EnumWrapper)day.CopyFrom(text)).GetEnum());
	}

	[Fact]
	public void CountdownTimerTicksWholeSecondsAndExpiresOnce()
	{
		var timer = new CountdownTimer();
		var ticks = new List<int>();
		int expired = 0;
		timer.AddTickListener(ticks.Add);
		timer.AddExpiredListener(() => expired++);
		// The first tick with 0.05 seconds left reports 1, so a partial second is rounded up to a
		// whole one.
		timer.StartWithSeconds(0.05);
		timer.Tick(0f);
		Assert.Equal(1, ticks[0]);
		// Every tick passes a zero delta, so expiring after the 80 ms sleep shows that the timer
		// measures elapsed time itself. The second tick checks that expiry fires only once.
		Thread.Sleep(80);
		timer.Tick(0f);
		timer.Tick(0f);
		Assert.True(timer.IsFinished());
		Assert.Equal(1, expired);
		// Restarting with ten seconds and ticking does not fire expiry again.
		timer.StartWithSeconds(10);
		timer.Tick(0f);
		Assert.Equal(1, expired);
	}

	[Fact]
	public void WeakKeyEqualsWhileBothTargetsLive()
	{
		var target = new object();
		var key = new WeakKey<object>(target);
		// Keys on the same target are equal, and a key on another object is not.
		Assert.Equal(key, new WeakKey<object>(target));
		Assert.NotEqual(key, new WeakKey<object>(new object()));
		Assert.True(key.IsTargetAlive());
		Assert.Same(target, key.GetTarget());
	}

	[Fact]
	public void WeakKeyOfACollectedTargetStillRemovesItsOwnEntry()
	{
		var entries = new Dictionary<WeakKey<object>, int>();
		// The target is created inside a lambda, so no local keeps it reachable and GC.Collect can
		// free it.
		WeakKey<object> key = new Func<WeakKey<object>>(() => new WeakKey<object>(new object()))();
		entries[key] = 1;
		GC.Collect();
		GC.WaitForPendingFinalizers();
		Assert.False(key.IsTargetAlive());
		// The dead key still finds its own entry, so its hash and equality do not depend on the
		// target staying alive.
		Assert.True(entries.Remove(key));
	}

	[Fact]
	public void CustomRoomHasFixedChannelAndAllowsReconnect()
	{
		// The name passed in is "room", yet the channel name is RoomConfig.CustomRoomName.
		var room = new CustomRoomSession("room", false, false, false, "", false, "", ChannelPrivacy.Private);
		Assert.Equal(RoomConfig.CustomRoomName, room.GetChannelName());
		Assert.True(room.AllowsReconnect());
	}

	[Fact]
	public void WeatherNotifierTellsNewSubscribersTheCurrentWeather()
	{
		var notifier = new WeatherNotifier();
		notifier.SetWeather((WeatherType)2);
		var seen = new List<WeatherType>();
		// Subscribing delivers the current weather 2 at once and then 3 on the change. Nothing
		// arrives after unsubscribing.
		notifier.SubscribeWeather(seen.Add);
		notifier.SetWeather((WeatherType)3);
		// seen.Add creates a new delegate each time, but delegates with the same target and method
		// are equal, so this removal works.
		notifier.UnsubscribeWeather(seen.Add);
		notifier.SetWeather((WeatherType)4);
		Assert.Equal(new[] { (WeatherType)2, (WeatherType)3 }, seen);
	}

	[Fact]
	public void LookupKeyIgnoresCaseButNotPrivacy()
	{
		var channels = new Dictionary<LookupKey, int> { { new LookupKey("Clan", ChannelPrivacy.Private), 1 } };
		// Case is ignored in the name, but the privacy is part of the key.
		Assert.True(channels.ContainsKey(new LookupKey("CLAN", ChannelPrivacy.Private)));
		Assert.False(channels.ContainsKey(new LookupKey("clan", ChannelPrivacy.Battle)));
	}
	/// <summary>
	/// Builds a damage entry at a byte grid position, with category Weapon and type 1 unless others
	/// are given, and one connection point per join offset. UtilityContextTests uses it too.
	/// </summary>
	internal static ChunkDamageEntry Cube(byte x, byte y, byte z, CubeCategory category = CubeCategory.Weapon, uint type = 1, params Int3[] joins)
	{
		var data = new PersistentCubeData { category = category, cubeType = new CubeTypeID(type) };
		foreach (var join in joins) data.connectionPoints.Add(new ConnectionPoint { offset = join });
		return new ChunkDamageEntry(new Byte3(x, y, z), data);
	}

	[Fact]
	public void PositionedItemListKeepsOneItemPerPosition()
	{
		var list = new PositionedItemList();
		var first = new PlacedItem { groupKey = new Byte3(1, 2, 3) };
		// A second item with the same groupKey is refused and the first one stays. RemoveItemAt
		// takes a list index, not a position.
		Assert.True(list.TryAdd(first));
		Assert.False(list.TryAdd(new PlacedItem { groupKey = new Byte3(1, 2, 3) }));
		Assert.Same(first, list[new Byte3(1, 2, 3)]);
		list.RemoveItemAt(0);
		Assert.False(list.ContainsPosition(new Byte3(1, 2, 3)));
		Assert.Equal(0, list.GetCount());
	}

	[Fact]
	public void CubeCounterSkipsChassisAndCosmeticCubes()
	{
		var entries = new FasterList<ChunkDamageEntry>();
		// Two weapon cubes of type 5, one chassis and one cosmetic go in. Only the weapons are
		// counted, giving one type with a count of 2 under the key (Player, 12).
		entries.Add(Cube(0, 0, 0, CubeCategory.Weapon, 5));
		entries.Add(Cube(1, 0, 0, CubeCategory.Weapon, 5));
		entries.Add(Cube(2, 0, 0, CubeCategory.Chassis, 6));
		entries.Add(Cube(3, 0, 0, CubeCategory.Cosmetic, 7));
		var receiver = new CubeCountReceiver();
		var counter = new CubeCounter();
		counter.CountTargetCubes(12, TargetType.Player, entries, receiver, new AudioService());
		var counted = receiver.counts[(TargetType.Player, 12)];
		Assert.Equal(2, counted.CubeCounts[new CubeTypeID(5)]);
		Assert.Single(counted.CubeCounts);
		Assert.False(counter.HasSingleCube(counted));
		// Removing all four entries and adding one weapon back leaves a single cube.
		counter.RemoveCubeCounts(entries, counted);
		counter.AddCubeCounts(new FasterList<ChunkDamageEntry>(new[] { entries[0] }), counted);
		Assert.True(counter.HasSingleCube(counted));
	}

	[Fact]
	public void ConnectionNodeTracksParentDepthAndOutputs()
	{
		var root = new ConnectionNode();
		var child = new ConnectionNode();
		var grandchild = new ConnectionNode();
		// The child gets a cube with one join offset, Int3.down, which GetConnectionPoints
		// returns.
		child.SetNodeData(Cube(0, 1, 0, joins: Int3.down));
		child.SetParent(root);
		grandchild.SetParent(child);
		// Depth counts parents: root, child, grandchild gives 2. Moving the grandchild under root
		// gives 1 and removes it from the child's outputs.
		Assert.Equal(2, grandchild.GetDepth());
		Assert.Same(child, root.GetOutputs()[0]);
		Assert.Equal(Int3.down, child.GetConnectionPoints()[0].offset);
		grandchild.SetParent(root);
		Assert.Equal(0, child.GetOutputs().Count);
		Assert.Equal(1, grandchild.GetDepth());
		// No caller of RemoveAllInputs in the fragment: called as a cube's disconnection would.
		child.AddConnection(root, new ConnectionPoint());
		// After one added connection, RemoveAllInputs leaves both the inputs and the children
		// empty.
		child.RemoveAllInputs();
		Assert.Equal((0, 0), (child.GetInputs().Count, child.GetChildren().Count));
	}

	[Fact]
	public void CubeFaceUtilityMapsFacesDirectionsAndNeighbours()
	{
		Assert.Equal(CubeFace.Left, CubeFaceUtility.DirectionToFace(CubeFaceUtility.FaceToDirection(CubeFace.Left)));
		// (0.1, -3, 0) points mostly down, so it maps to Down. (1, 1, 0) has no single largest
		// axis, so the OrOther form returns Other and VectorToFace throws.
		Assert.Equal(CubeFace.Down, CubeFaceUtility.VectorToFace(new Vector3(0.1f, -3f, 0f)));
		Assert.Equal(CubeFace.Other, CubeFaceUtility.VectorToFaceOrOther(new Vector3(1f, 1f, 0f)));
		Assert.Throws<Exception>(() => CubeFaceUtility.VectorToFace(new Vector3(1f, 1f, 0f)));
		// Two steps down from (5, 5, 5) gives (5, 3, 5).
		Assert.Equal(new Byte3(5, 3, 5), CubeFaceUtility.GetNeighbourPosition(CubeFace.Down, 2, new Byte3(5, 5, 5)));
		var grid = new GridService();
		var entry = Cube(1, 1, 1);
		grid.SetCube(entry.gridPosition, entry, new GameObject());
		Assert.Same(entry, CubeFaceUtility.GetBlockData(new Byte3(1, 1, 1), grid));
		var cubes = new FasterList<Transform>();
		cubes.Add(new GameObject { transform = { position = new Vector3(0, 0, 0) } }.transform);
		cubes.Add(new GameObject { transform = { position = new Vector3(2, 4, 0) } }.transform);
		// Positions (0, 0, 0) and (2, 4, 0) give (1.5, 2.5, 0.5). That is the centre of the box
		// from (0, 0, 0) to (3, 5, 1), as if each position were the low corner of a unit cube.
		Assert.Equal(new Vector3(1.5f, 2.5f, 0.5f), CubeFaceUtility.GetBoundsCenter(out var min, cubes));
	}

	[Fact]
	public void CubeVisibilityFollowsCategoryAndBuildVisibility()
	{
		// A fresh fixture is opened only for injection and is disposed when the test ends.
		using var program = new MainContextFixture();
		var rules = program.root.container.Inject(new CubeVisibilityRules());
		// Type 3 is visible as a chassis but not as a weapon, and type 0x1f is not visible as a
		// weapon.
		Assert.True(rules.IsCubeVisible(new CubeTypeID(3), CubeCategory.Chassis) && rules.IsCubeVisible(new CubeTypeID(1), CubeCategory.Weapon));
		Assert.False(rules.IsCubeVisible(new CubeTypeID(3), CubeCategory.Weapon));
		Assert.False(rules.IsCubeVisible(new CubeTypeID(0x1f), CubeCategory.Weapon));
	}

	[Fact]
	public void CubeTypeSelectionTellsWhatChanged()
	{
		using var program = new MainContextFixture();
		var selection = program.root.container.Inject(new CubeTypeSelection());
		var changes = new List<(uint, bool)>();
		// The callback receives the id and the new flag on each change, in order.
		selection.SelectionChanged = (id, selected) => changes.Add((id.ID, selected));
		selection.SetSelected(new CubeTypeID(9), true);
		Assert.True(selection.IsSelected(new CubeTypeID(9)));
		selection.SetSelected(new CubeTypeID(9), false);
		Assert.False(selection.IsSelected(new CubeTypeID(9)));
		Assert.Equal(new[] { (9u, true), (9u, false) }, changes);
	}

	[Fact]
	public void ColliderBoundsTakeSizeInColliderAxesAndOffsetFromCube()
	{
		var cube = new GameObject("Cube");
		cube.AddComponent<CubeInstance>();
		// The cube sits at (1, 0, 0), and the part sits one unit above it, turned 90 degrees about
		// Y.
		cube.transform.position = new Vector3(1f, 0f, 0f);
		var part = new GameObject("Part");
		part.transform.parent = cube.transform;
		part.transform.localPosition = new Vector3(0f, 1f, 0f);
		part.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
		var box = part.AddComponent<BoxCollider>();
		box.size = new Vector3(2f, 1f, 4f);
		var bounds = new ColliderBounds(box);
		// Size stays the collider's own (2, 1, 4) rather than being rotated into world axes.
		// Offset is the part's position relative to the cube, (0, 1, 0), not its world position
		// (1, 1, 0).
		Assert.True(bounds.Size() == new Vector3(2f, 1f, 4f));
		Assert.True(bounds.Offset() == new Vector3(0f, 1f, 0f));
	}
}

public class UtilityContextTests : IClassFixture<MainContextFixture>
{
	readonly MainCompositionRoot root;

	public UtilityContextTests(MainContextFixture fixture) { root = fixture.root; }

	Dictionary<int, Dictionary<uint, uint>> Awarded(int index)
	{
		// Picks the requests to the game stub whose key 244 equals the AwardDestroyedCubes event
		// and decodes key 245 of the index-th one as a nested map. Returns null if fewer were
		// sent.
		var sent = GameServer.Server.Get("game").Received.FindAll(r => (byte)r.Parameters[244] == (byte)Network.Events.NetworkEvent.AwardDestroyedCubes);
		return index < sent.Count ? new NestedMapPacket((byte[])sent[index].Parameters[245]).GetEntries() : null;
	}

	[Fact]
	public void DestroyedCubesAreAwardedAfterFiveSecondsOrAtTheKill()
	{
		// Player 4 is entered and a machine is spawned for it, so the hit below has a target.
		Battle.Enter((1, 1), (4, 2));
		Battle.Spawn(root, new EntityDiedEvent { targetId = 4 }, new GameObject("Machine"));
		var events = root.container.Build<EventDispatcher>();
		var hit = new ChunkDamageEvent { shotByLocalPlayer = true, playerHit = 4 };
		// Two destroyed cubes of type 5 give the count of 2 checked later.
		hit.destroyedPixelInfo.Add(new ChunkDamageEntry(new Byte3(), new PersistentCubeData { cubeType = new CubeTypeID(5) }));
		hit.destroyedPixelInfo.Add(new ChunkDamageEntry(new Byte3(), new PersistentCubeData { cubeType = new CubeTypeID(5) }));
		events.DispatchChunkDamage(hit);
		// Nothing is awarded after 60 frames. After 4 * 60 + 5 more frames, the award for player 4
		// holds 2 cubes of type 5.
		EngineHost.RunFrames(60);
		Assert.Null(Awarded(0));
		EngineHost.RunFrames(4 * 60 + 5);
		Assert.Equal(2u, Awarded(0)[4][5]);
		events.DispatchChunkDamage(hit);
		// A further hit, followed by one that destroys the machine, is sent without waiting any
		// frames, and index 2 again holds 2.
		events.DispatchChunkDamage(new ChunkDamageEvent { shotByLocalPlayer = true, playerHit = 4, machineDestroyed = true, destroyedPixelInfo = hit.destroyedPixelInfo });
		Assert.Equal(2u, Awarded(2)[4][5]);
	}

	[Fact]
	public void PieceGroupMoverMovesCubesAndDropsThoseLeavingTheGrid()
	{
		var grid = root.container.Build<GridService>();
		var mover = root.container.Build<PieceGroupMover>();
		// near sits at x 0, while far sits at x 4 with a join offset of 2 on x.
		var near = UtilityTests.Cube(0, 5, 0);
		var far = UtilityTests.Cube(4, 5, 0, joins: new Int3(2, 0, 0));
		var nearObject = new GameObject("near") { transform = { position = new Vector3(0, 5, 0) } };
		root.container.Build<NodeRepository>().AddEntry(near, nearObject);
		root.container.Build<NodeRepository>().AddEntry(far, new GameObject("far") { transform = { position = new Vector3(4, 5, 0) } });
		var group = new HashSet<ChunkDamageEntry> { near, far };
		// A shift of -1 on x would put near at x -1, which is outside the byte grid.
		Assert.False(mover.CanPlaceAll(group, new Int3(-1, 0, 0)));
		// Counting far's join, 4 + 249 + 2 = 255 still fits in a byte, while 4 + 250 + 2 = 256
		// does not.
		Assert.True(mover.CanPlaceWithShape(group, new Int3(249, 0, 0)));
		Assert.False(mover.CanPlaceWithShape(group, new Int3(250, 0, 0)));
		HashSet<ChunkDamageEntry> changed = null;
		mover.AddGroupChangedListener(entries => changed = entries);
		// Moving by (-2, 1, 0) takes far to (2, 6, 0) and would put near at x -2, so near is
		// dropped. After the frame its destroyed object compares equal to null, and the listener
		// receives only far.
		mover.MoveGroup(group, new Int3(-2, 1, 0));
		EngineHost.RunFrame();
		Assert.Equal(new Byte3(2, 6, 0), far.gridPosition);
		Assert.Equal(new Vector3(2, 6, 0), grid.GetCubeObject(far.gridPosition).transform.position);
		Assert.True(nearObject == null);
		Assert.Equal(new[] { far }, changed);
	}

}
