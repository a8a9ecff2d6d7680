/*
 * These tests create effect, HUD, weapon and sound behaviours on GameObjects within the shared
 * composition root, build their entities in enginesRoot, advance frames, and check the scene,
 * Fabric's posted events and parameters, or services from the container. Build keys each entity by
 * its GameObject's instance id, so the ids the tests pass to dispatchers name the same entities.
 * Part gives a force cube whose owner is another entity's id, which is how sound and lift tests
 * link the two. Objects stay in the one scene between tests, and several tests place theirs at
 * separate x positions (100, 200, 300, 400, 500).
 */
using Fabric;
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.ECS;
using Svelto.ECS.Legacy;
using Svelto.Factories;
using UnityEngine;
using Xunit;

public class EffectTests : IClassFixture<MainContextFixture>
{
	readonly MainCompositionRoot root;
	public EffectTests(MainContextFixture fixture) { root = fixture.root; }
	T Get<T>() { return root.container.Build<T>(); }
	/// <summary>
	/// Starts inactive, so that a later activeSelf check shows whether the code under test turned
	/// the object on.
	/// </summary>
	static GameObject Prefab(string name) { var go = new GameObject(name); go.SetActive(false); return go; }

	// Builds a part's entity as the hardware entity builder does: keyed by its GameObject, from the descriptor it holds.
	int Build(Component part)
	{
		int id = part.gameObject.GetInstanceID();
		// The cast throws for a component that is not an IEntityDescriptorHolder. The descriptor
		// is asked for with a null argument.
		root.enginesRoot.BuildEntity(id, ((IEntityDescriptorHolder)part).BuildDescriptorType(null));
		return id;
	}

	// A thruster or lift cube of a machine, its owner set as the hardware entity builder sets it.
	static ForcePart Part(int machineId)
	{
		var cube = new GameObject("Part");
		cube.AddComponent<Simulation.Hardware.Movement.MovementPartOwnerComponentImplementor>().SetOwner(machineId, false, false);
		return cube.AddComponent<ForcePart>();
	}

	[Fact]
	public void ProtectionStatIsRegistered()
	{
		Assert.Contains(InGameStatId.DestroyedCubesInProtection, Get<InGameStatProvider>().stats);
	}

	[Fact]
	public void ChaingunCrosshairSpinsAndFadesBySpinRate()
	{
		var info = new ChaingunCrosshairInfo { Default = new GameObject(), NoFire = new GameObject(), rotatingPart = new GameObject().transform, rotationSpeed = 60f,
			blurredSprite = new GameObject().AddComponent<UISprite>(), baseSprite = new GameObject().AddComponent<UISprite>(), blurMaxThreshold = 2f };
		var widget = new GameObject().AddComponent<CrosshairWidget>();
		widget.chaingunCrosshairInfo = info;
		var state = Get<CrosshairState>();
		state.crosshair = new ChaingunCrosshair(widget, state, 0f);
		// The rate is set on the static ChaingunSpin, so it stays set after the test.
		ChaingunSpin.rate = 0.5f;
		state.SetNoFire(true);
		EngineHost.RunFrame();
		// With blurMaxThreshold 2, a rate of 0.5 gives blur alpha 0.5 / 2 = 0.25 and base alpha 1
		// − 0.25 = 0.75.
		Assert.Equal((0.25f, 0.75f), (info.blurredSprite.color.a, info.baseSprite.color.a));
		// The part is expected to have turned 0.5 degrees about z. The test uses ==, which allows
		// a tolerance, because the rotated vector is not exact in floats.
		Assert.True(info.rotatingPart.right == Quaternion.Euler(0f, 0f, 0.5f) * Vector3.right);
		Assert.True(info.NoFire.activeSelf && !info.Default.activeSelf);
		ChaingunSpin.rate = 3f;
		EngineHost.RunFrame();
		// A rate of 3 is past the threshold of 2, so the alphas are expected to stop at 1 and 0.
		Assert.Equal((1f, 0f), (info.blurredSprite.color.a, info.baseSprite.color.a));
		// Clears the crosshair so the shared state does not keep this test's one into later
		// frames.
		state.crosshair = null;
	}

	[Fact]
	public void NanoBeamFindsTargetWithinRange()
	{
		var state = Get<CrosshairState>();
		state.crosshairType = CrosshairType.NanoBeam;
		var beam = new GameObject("NanoBeam").AddComponent<NanoBeamWeapon>();
		(beam.muzzles, beam.active, beam.isLocalPlayer, beam.maxRange) = (new[] { beam.transform }, true, true, 10f);
		beam.transform.position = new Vector3(100f, 0f, 0f);
		Build(beam);
		var target = new GameObject("BeamTarget").AddComponent<BoxCollider>();
		// The beam sits at x = 100 with maxRange 10. A target 8 units along z is in range, and at
		// 12 units it is out of range.
		target.transform.position = new Vector3(100f, 0f, 8f);
		EngineHost.RunFrame();
		Assert.True(state.nanoBeamTargetFound);
		target.transform.position = new Vector3(100f, 0f, 12f);
		EngineHost.RunFrame();
		Assert.False(state.nanoBeamTargetFound);
		// Restores the crosshair type on the shared state.
		state.crosshairType = CrosshairType.Default;
	}

	[Fact]
	public void ProfileStartIsForwardedToItsAction()
	{
		var cube = new GameObject("Chaingun");
		cube.AddComponent<BaseWeaponMonoBehaviour>();
		var motor = cube.AddComponent<WeaponSpinMotor>();
		int forwarded = -1, id = cube.GetInstanceID();
		motor.GetActionDispatcher().subscribers += (sender, nodeId) => forwarded = nodeId;
		root.enginesRoot.BuildEntity(id, new GameEntityDescriptor2(cube.GetComponents<MonoBehaviour>()));
		// Start is dispatched with the entity's id, and the action dispatcher is expected to
		// receive that same id.
		motor.GetStartDispatcher().Dispatch(ref id);
		Assert.Equal(cube.GetInstanceID(), forwarded);
	}

	[Fact]
	public void SoundEventsPlayOneAtATime()
	{
		var queue = Get<SoundEventQueue>();
		var fabric = EventManager.Instance;
		queue.EnqueueSoundEvent("VoiceA");
		queue.EnqueueSoundEvent("VoiceB");
		EngineHost.RunFrame();
		// Only the first queued event plays. VoiceB waits until VoiceA stops.
		Assert.DoesNotContain(fabric.Posted, p => p.name == "VoiceB");
		fabric.PostEvent("VoiceA", EventAction.StopSound);
		EngineHost.RunFrame();
		Assert.True(fabric.IsEventActive("VoiceB", null));
	}

	[Fact]
	public void CharacterInputReachesItsListeners()
	{
		var relay = new CharacterInputRelay();
		CharacterInputState received = null;
		System.Action<CharacterInputState> listener = input => received = input;
		((ICharacterInputHandler)relay).HandleCharacterInput(new CharacterInputState());
		relay.AddCharacterInputListener(listener);
		var state = new CharacterInputState();
		((ICharacterInputHandler)relay).HandleCharacterInput(state);
		relay.RemoveCharacterInputListener(listener);
		((ICharacterInputHandler)relay).HandleCharacterInput(new CharacterInputState());
		// Assert.Same checks that exactly the middle state arrived, not a copy of it.
		Assert.Same(state, received);
	}

	[Fact]
	public void SceneUtilitiesFormatFindAndCheckGround()
	{
		// 12500 is expected to show as "12K" and 3.2e6 as "3M".
		Assert.Equal(("950", "12K", "3M"), (SceneUtilities.FormatCompactNumber(950f), SceneUtilities.FormatCompactNumber(12500f), SceneUtilities.FormatCompactNumber(3.2e6f)));
		Assert.Equal("http://localhost/", SceneUtilities.GetBaseUrl());
		var machine = new GameObject("Walker");
		new GameObject("Gun").transform.parent = machine.transform;
		Assert.Equal("Gun", SceneUtilities.FindChildByName(machine, "Gun").name);
		var orders = new System.Collections.Generic.HashSet<string>();
		for (int n = 0; n < 40; n++)
		{
			var pair = new Svelto.DataStructures.FasterList<int>(new[] { 1, 2 });
			pair.Shuffle();
			orders.Add(pair[0] + "," + pair[1]);
		}
		// A fair shuffle gives the same order in all 40 rounds with probability 2 × 0.5^40 ≈
		// 1.8e-12, so both orders are expected to appear.
		Assert.Equal(2, orders.Count);
		var body = machine.AddComponent<Rigidbody>();
		machine.transform.position = new Vector3(200f, 2f, 0f);
		Battle.Enter((1, 1), (7, 2));
		Battle.Spawn(root, new EntityDiedEvent { targetId = 7 }, machine).Dimensions.ToPosition = new Vector3(1f, 2f, 1f);
		var ground = new GameObject("Floor").AddComponent<BoxCollider>();
		ground.transform.position = new Vector3(200f, 0f, 0f);
		// The box at y 0 counts as ground below the body at y 2, checked with 1 as the third
		// argument.
		Assert.True(SceneUtilities.HasGroundBelow(body, TargetType.Player, 1f, Get<HardpointService>(), Get<MachineSpawnContexts>()));
		ground.transform.position = new Vector3(200f, -5f, 0f);
		// With the box moved 5 units down, no ground is found.
		Assert.False(SceneUtilities.HasGroundBelow(body, TargetType.Player, 1f, Get<HardpointService>(), Get<MachineSpawnContexts>()));
	}

	[Fact]
	public void CrackDecalsArePooledAndExpire()
	{
		var prefab = Prefab("Crack");
		prefab.AddComponent<CrackDecalProjectorAutoRecycleBehaviour>();
		prefab.transform.position = new Vector3(0f, 0.1f, 0f);
		var pool = Get<CrackDecalPool>();
		pool.Preallocate(prefab, 1);
		var decal = pool.Spawn(prefab, new Vector3(300f, 1f, 0f), Vector3.one, 0.5f);
		Assert.True(decal.gameObject.activeSelf);
		// A lifetime of 0.5 is expected to run out within 40 frames, after which the decal
		// deactivates.
		EngineHost.RunFrames(40);
		Assert.False(decal.gameObject.activeSelf);
		// The pool holds one decal, so the next spawn reuses it.
		Assert.Same(decal, pool.Spawn(prefab, new Vector3(300f, 1f, 0f), Vector3.one, 0.5f));
		// The prefab's 0.1 height is added to the spawn point, so 1 + 0.1 = 1.1.
		Assert.True(decal.transform.position == new Vector3(300f, 1.1f, 0f));
	}

	[Fact]
	public void OverclockHudFollowsTheLocalPlayer()
	{
		var go = new GameObject("OverclockHud");
		var view = go.AddComponent<OverclockLevelView>();
		view.activeMode = new GameObject();
		view.spectatorMode = new GameObject();
		view.levelLabel = go.AddComponent<UILabel>();
		view.cyclesLabel = new GameObject().AddComponent<UILabel>();
		root.container.Inject(view);
		Battle.Enter((5, 1));
		// Entering as player 5 shows the HUD.
		Assert.True(go.activeSelf);
		Get<ClockCycleService>().UpdateClock(5, 40f, 7.6f, 20f);
		Get<ClockCycleService>().UpdateClock(6, 1f, 1f, 1f);
		// The label keeps player 5's values, with 7.6 showing as 7. Player 6's update does not
		// reach it.
		Assert.Equal("7/20", view.cyclesLabel.text);
		((PlayerDeathNotifier)Get<IIntBoolEvents>()).Notify(5, true);
		// Player 5's death hides the HUD.
		Assert.False(go.activeSelf);
	}

	// The player's machine spawning gets the speedometer HUD when it has a speedometer cube, and none when it has not.
	[Fact]
	public void SpawnedMachineWithASpeedometerGetsItsHud()
	{
		Battle.Enter((4, 1));
		void Spawn(bool speedometer)
		{
			var car = new GameObject("Car");
			// The speed is |(3, 0, 4)| = √(9 + 16) = 5, which is the "5" the HUD is expected to
			// show.
			car.AddComponent<Rigidbody>().velocity = new Vector3(3f, 0f, 4f);
			if (speedometer) new GameObject("Speedo").AddComponent<CubeSpeedometer>().transform.parent = car.transform;
			Battle.Spawn(root, new EntityDiedEvent { targetId = 4, IsMainPlayer = true }, car);
		}
		Spawn(false);
		EngineHost.RunFrame();
		// Without a speedometer cube, no HUD is made.
		Assert.Null(GameObject.Find("SpeedometerHud(Clone)"));
		Spawn(true);
		EngineHost.RunFrame();
		Assert.Equal("5", GameObject.Find("SpeedometerHud(Clone)").GetComponent<UILabel>().text);
	}

	[Fact]
	public void EmpStunPlacesItsEffects()
	{
		var emp = new GameObject("EmpLocator").AddComponent<EmpLocator>();
		(emp.stunMainEffectAllyPrefab, emp.stunMainEffectEnemyPrefab, emp.machineStunEffectAllyPrefab, emp.machineStunEffectEnemyPrefab, emp.machineRecoverEffectAllyPrefab) = (Prefab("StunMain"), Prefab("StunMainEnemy"), Prefab("MachineStun"), Prefab("MachineStunEnemy"), Prefab("Recover"));
		(emp.machineRecoverEffectEnemyPrefab, emp.crackDecalAllyPrefab, emp.crackDecalEnemyPrefab, emp.glowFloorEffectAllyPrefab, emp.glowFloorEffectEnemyPrefab) = (Prefab("RecoverEnemy"), Prefab("EmpCrack"), Prefab("EmpCrackEnemy"), Prefab("Glow"), Prefab("GlowEnemy"));
		emp.crackDecalAllyPrefab.AddComponent<CrackDecalProjectorAutoRecycleBehaviour>();
		emp.crackDecalEnemyPrefab.AddComponent<CrackDecalProjectorAutoRecycleBehaviour>();
		(emp.isOnMyTeam, emp.stunDuration) = (true, 2f);
		emp.transform.position = new Vector3(400f, 0f, 0f);
		int locatorId = Build(emp);
		emp.activateEmpStun.Dispatch(ref locatorId);
		// The main effect is expected at the locator's position.
		Assert.True(GameObject.Find("StunMain").transform.position == new Vector3(400f, 0f, 0f));
		// isOnMyTeam is true, so the ally crack decal is expected to be active.
		Assert.True(GameObject.Find("EmpCrack").activeSelf);
		var body = new GameObject("Stunned").AddComponent<Rigidbody>();
		var machine = body.gameObject.AddComponent<StunnableMachine>();
		(machine.stunned, machine.stunningEmpLocator) = (true, locatorId);
		int machineId = Build(machine);
		Battle.Enter((5, 1), (8, 2));
		Battle.Spawn(root, new EntityDiedEvent { targetId = 8 }, body.gameObject);
		machine.machineStunned.Dispatch(ref machineId);
		// The enemy stun effect is expected to be parented to the stunned machine's body.
		Assert.Same(body.transform, GameObject.Find("MachineStunEnemy").transform.parent);
		var other = new GameObject("NetworkStunned").AddComponent<Rigidbody>();
		var stun = new NetworkStunnedMachineData { machineId = Build(other.gameObject.AddComponent<StunnableMachine>()), isStunned = true };
		// Nothing in the fragment receives a stun from the game server: the test dispatches it where that receiver would.
		Get<NetworkStunObservable>().Dispatch(ref stun);
		Assert.NotNull(other.transform.Find("MachineStunEnemy"));
	}

	// Nothing in the fragment builds the local player's camera entity: the test builds it from its descriptor as the
	// battle's camera set-up would.
	[Fact]
	public void OwnMachineStunnedShowsTheCameraEffectsAndRecovers()
	{
		var camera = new GameObject("PlayerCamera").AddComponent<CameraStunEffects>();
		(camera.effectsScripts, camera.stunSound) = (new Behaviour[] { camera.gameObject.AddComponent<Camera>() }, Prefab("StunSound"));
		// Switched off first, so that being enabled later shows the stun turned it on.
		camera.effectsScripts[0].enabled = false;
		Build(camera);
		var machine = new GameObject("Own").AddComponent<Rigidbody>().gameObject.AddComponent<StunnableMachine>();
		(machine.ownedByMe, machine.stunned) = (true, true);
		int id = Build(machine);
		machine.machineStunned.Dispatch(ref id);
		Assert.True(camera.effectsScripts[0].enabled && camera.stunSound.activeSelf);
		machine.stunned = false;
		machine.machineStunned.Dispatch(ref id);
		// The second dispatch, with stunned false, must turn both the effect script and the stun
		// sound back off.
		Assert.False(camera.effectsScripts[0].enabled || camera.stunSound.activeSelf);
	}

	[Fact]
	public void LegProbeFindsGroundBelowTheFoot()
	{
		var ground = new GameObject("LegGround").AddComponent<BoxCollider>();
		ground.transform.position = new Vector3(500f, 0f, 0f);
		var walker = new GameObject("Walker").AddComponent<WalkerLegs>();
		var leg = new GameObject("Leg").AddComponent<CubeLeg>();
		leg.transform.parent = walker.transform;
		leg.transform.position = new Vector3(500f, 2f, 0f);
		leg.maxLegLength = 3f;
		EngineHost.RunFrames(2);
		Assert.True(leg.legData.grounded);
		// The box is the default size centred at y 0, so its top is at 0.5. The leg starts 1.5
		// above that, within its maxLegLength of 3.
		Assert.True(leg.legData.footTarget == new Vector3(500f, 0.5f, 0f));
		ground.transform.position = new Vector3(500f, -5f, 0f);
		EngineHost.RunFrame();
		// With the box's top at −4.5, the ground is 6.5 below the leg, beyond 3, so the leg is no
		// longer grounded.
		Assert.False(leg.legData.grounded);
	}

	[Fact]
	public void ForceLevelLoopsPlayAndStop()
	{
		var sound = new GameObject("CubeAudio").AddComponent<MachineForceSounds>();
		var audio = sound.gameObject;
		// Each level's events are indexed from 0, so level 2 is expected to use Loop1, Fade1 and
		// Tail1.
		for (int i = 0; i < 6; i++) { sound.soundConfig.loopEvents[i] = "Loop" + i; sound.soundConfig.fadedLoopEvents[i] = "Fade" + i; sound.soundConfig.tailEvents[i] = "Tail" + i; }
		int id = Build(sound);
		var part = Part(id);
		(part.forceLevel, part.active) = (2, true);
		Build(part);
		// Two frames are allowed for the loops to start.
		EngineHost.RunFrames(2);
		Assert.True(EventManager.Instance.IsEventActive("Loop1", audio) && EventManager.Instance.IsEventActive("Fade1", audio));
		sound.GetStopDispatcher().Dispatch(ref id);
		Assert.False(EventManager.Instance.IsEventActive("Loop1", audio));
	}

	[Fact]
	public void OwnerIsHiddenWhenItsStateFires()
	{
		var element = new GameObject("Popup").AddComponent<HideableElement>();
		Build(element);
		// Going from running to not running is what hides the element.
		element.SetRunning(true);
		element.SetRunning(false);
		Assert.False(element.gameObject.activeSelf);
	}

	[Fact]
	public void HarFormationArmsAtRestAndReleasesItsCharge()
	{
		var machine = new GameObject("HarMachine").AddComponent<Rigidbody>();
		var har = new GameObject("Har").AddComponent<CubeHAR>();
		har.transform.parent = machine.transform;
		har.armedEffect = new GameObject("Armed");
		har.fireSound = "HarFire";
		root.container.Inject(har);
		// 320 frames at rest are expected to arm the HAR.
		EngineHost.RunFrames(320);
		Assert.True(har.armedEffect.activeSelf && EventManager.Instance.IsEventActive("HAR_Armed_Hum", har.gameObject));
		var activator = Get<CubeActivator>();
		bool released = false;
		activator.AddListener(() => released = true);
		activator.StartCharge();
		EngineHost.RunFrames(30);
		activator.ReleaseCharge(true);
		Assert.True(released && activator.HasFiredSfx() && !har.armedEffect.activeSelf);
		// Releasing the charge is expected to push the machine up at 5 on y.
		Assert.Equal(5f, machine.velocity.y, 3);
		Assert.True(EventManager.Instance.IsEventActive("HarFire", har.gameObject));
		// The machine is stopped so that it rests again and can re-arm.
		machine.velocity = Vector3.zero;
		EngineHost.RunFrames(320);
		Assert.True(har.armedEffect.activeSelf);
		Object.Destroy(har.gameObject);
		EngineHost.RunFrame();
		// Destroying the cube must switch off the armed effect and its hum.
		Assert.False(har.armedEffect.activeSelf || EventManager.Instance.IsEventActive("HAR_Armed_Hum", har.gameObject));
		activator.StartCharge();
		// Charging and releasing after the cube is gone must not throw.
		activator.ReleaseCharge(true);
	}

	[Fact]
	public void DamagedPlayerGetsHitEffectAndSound()
	{
		var body = new GameObject("Target").AddComponent<Rigidbody>();
		body.centerOfMass = new Vector3(0f, 1f, 0f);
		Battle.Enter((5, 1), (9, 2));
		Battle.Spawn(root, new EntityDiedEvent { targetId = 9 }, body.gameObject);
		Get<PlayerStats2>().ReportDamage(5, 9, 30, TargetType.Player);
		var effect = body.transform.Find("HitEffect(Clone)");
		// The hit effect is expected to be placed at the body's centre of mass, (0, 1, 0).
		Assert.True(effect.localPosition == new Vector3(0f, 1f, 0f));
		Assert.True(EventManager.Instance.IsEventActive("PlayerHitImpact", effect.gameObject));
	}

	[Fact]
	public void LiftPartsPlayTheirLevelAudioAndPower()
	{
		// A lift that is not lifting, built first, so the next lift is not the only entity.
		Build(new GameObject("IdleLift").AddComponent<MachineLift>());
		var lift = new GameObject("LiftAudio").AddComponent<MachineLift>();
		var audio = lift.gameObject;
		(lift.lifting, lift.power) = (true, 0.8f);
		var part = Part(Build(lift));
		part.audioLevel = 3;
		int id = Build(part);
		// The level-3 loop is expected to start as soon as the part's entity is built, before any
		// frame.
		Assert.True(EventManager.Instance.IsEventActive("LiftLoop_3", audio));
		EngineHost.RunFrame();
		Assert.Equal(0.8f, EventManager.Instance.Parameters[("LiftLoop_3", "LiftingPower", audio)]);
		var other = new GameObject("OtherLift").AddComponent<MachineLift>();
		(other.lifting, other.power) = (true, 0.8f);
		var otherPart = Part(Build(other));
		otherPart.audioLevel = 3;
		Build(otherPart);
		EngineHost.RunFrame();
		// A second lift at the same level gets its own LiftingPower parameter, keyed by its own
		// GameObject.
		Assert.Equal(0.8f, EventManager.Instance.Parameters[("LiftLoop_3", "LiftingPower", other.gameObject)]);
		part.disabled = true;
		part.GetStatusDispatcher().Dispatch(ref id);
		// Disabling the part and dispatching its status stops the first lift's loop.
		Assert.False(EventManager.Instance.IsEventActive("LiftLoop_3", audio));
	}
}
