using System;
using System.Collections.Generic;
using System.Threading;
using Mothership;
using UnityEngine;
using Xunit;

public class UtilityTests
{
	public UtilityTests() { EngineHost.Reset(); }

	[Fact]
	public void OperationPayloadRoundTrips()
	{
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
		var size = new SizeData(new SizeData(2.5f, 4f).Serialize());
		Assert.Equal((2.5f, 4f), (size.width, size.height));
		Assert.Equal(200, new IntegerPayload(new IntegerPayload(200).Serialize()).GetValue());
		Assert.Equal(17, new ByteValueData(new ByteValueData(17).Serialize()).GetValue());
		var stat = new InGameStatCommand(new InGameStatCommand(3, InGameStatId.DestroyedCubesInProtection, 40u, 90u).Serialize());
		Assert.Equal((3, 40u, 90u), (stat.GetSlot(), stat.GetValue(), stat.GetMaximum()));
		var spin = new WeaponSpinCommand(new WeaponSpinCommand(5, 8, 0.25f, 2f).Serialize()).Parameters;
		Assert.Equal((5, 8, 0.25f, 2f), (spin.alui, spin.aluj, spin.rzq, spin.rzr));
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
		Assert.Equal(1.23f, got.Position.x, 3);
		Assert.Equal(-5.5f, got.Position.y, 3);
		Assert.Equal((3, 2, (byte)20), (got.GroupId, got.Level, got.Tint.y));
		var sync = new SyncSnapshot(new byte[37]) { Sequence = 9, Duration = 0.5f, Weight = 2f, Opacity = 1f };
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
		Assert.True(registry.ContainsName("GARAGE"));
		registry.RemoveName(1);
		Assert.False(registry.TryGetName(1, out _));
		Assert.Equal("Garage", registry.GetCachedName(1));
	}

	[Fact]
	public void SpikeDetectorThrottlesFourCallsWithinFourSeconds()
	{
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
		Action<GameObject, GameObject> listener = (child, ghost) => seen = ghost;
		events.AddGameObjectListener(listener);
		events.RaiseGameObjectEvent(new GameObject("child"));
		Assert.Same(events.ghostObject, seen);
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
		dau mask = new InputMaskState();
		mask.Disable(InputMask.UserInputCategory.EditingInputAxis, 2);
		var state = (InputMaskState)mask;
		Assert.False(state.IsEnabled(InputMask.UserInputCategory.EditingInputAxis, 2));
		Assert.True(state.IsEnabled(InputMask.UserInputCategory.BuildModeInputAxis, 2));
		state.SetBlocked(true);
		Assert.False(state.IsEnabled(InputMask.UserInputCategory.GUIShortcutInputAxis, 1));
		mask.Enable(InputMask.UserInputCategory.GUIShortcutInputAxis, 1);
		Assert.True(state.IsEnabled(InputMask.UserInputCategory.GUIShortcutInputAxis, 1));
	}

	[Fact]
	public void FormattedExceptionNamesItsCode()
	{
		Assert.Equal("Error 42: disk full", new FormattedException(42, "disk full").Message);
	}

	[Fact]
	public void ValueWrappersConvertByTypeCode()
	{
		var level = new IntValue();
		level.SetName("quality");
		level.SetValue((int)DayOfWeek.Friday);
		var day = new EnumWrapper(DayOfWeek.Monday);
		day.CopyFrom(level);
		Assert.Equal(DayOfWeek.Friday, day.GetEnum());
		Assert.Equal("quality", ((EnumWrapper)day.Clone()).GetName());
		var port = new UShortValue();
		port.CopyFrom(day);
		Assert.Equal((ushort)5, port.GetValue());
		port.SetBoxedValue(8080L);
		Assert.Equal((ushort)8080, port.GetValue());
		Assert.Throws<ArgumentOutOfRangeException>(() => day.CopyFrom(new BoolValue()));
	}

	[Fact]
	public void CountdownTimerTicksWholeSecondsAndExpiresOnce()
	{
		var timer = new CountdownTimer();
		var ticks = new List<int>();
		int expired = 0;
		timer.AddTickListener(ticks.Add);
		timer.AddExpiredListener(() => expired++);
		timer.StartWithSeconds(0.05);
		timer.Tick(0f);
		Assert.Equal(1, ticks[0]);
		Thread.Sleep(80);
		timer.Tick(0f);
		timer.Tick(0f);
		Assert.True(timer.IsFinished());
		Assert.Equal(1, expired);
	}

	[Fact]
	public void WeakKeyEqualsWhileBothTargetsLive()
	{
		var target = new object();
		var key = new WeakKey<object>(target);
		Assert.Equal(key, new WeakKey<object>(target));
		Assert.NotEqual(key, new WeakKey<object>(new object()));
		Assert.True(key.IsTargetAlive());
		Assert.Same(target, key.GetTarget());
	}

	[Fact]
	public void CustomRoomHasFixedChannelAndAllowsReconnect()
	{
		var room = new CustomRoomSession("room", false, false, false, "", false, "", ChannelPrivacy.Private);
		Assert.Equal(RoomConfig.wqc, room.GetChannelName());
		Assert.True(room.AllowsReconnect());
	}

	[Fact]
	public void WeatherNotifierTellsNewSubscribersTheCurrentWeather()
	{
		var notifier = new WeatherNotifier();
		notifier.SetWeather((WeatherType)2);
		var seen = new List<WeatherType>();
		notifier.SubscribeWeather(seen.Add);
		notifier.SetWeather((WeatherType)3);
		notifier.UnsubscribeWeather(seen.Add);
		notifier.SetWeather((WeatherType)4);
		Assert.Equal(new[] { (WeatherType)2, (WeatherType)3 }, seen);
	}

	[Fact]
	public void LookupKeyIgnoresCaseButNotPrivacy()
	{
		var channels = new Dictionary<LookupKey, int> { { new LookupKey("Clan", ChannelPrivacy.Private), 1 } };
		Assert.True(channels.ContainsKey(new LookupKey("CLAN", ChannelPrivacy.Private)));
		Assert.False(channels.ContainsKey(new LookupKey("clan", ChannelPrivacy.Battle)));
	}
}
