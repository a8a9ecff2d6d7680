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
	void Build<T>(int id, params object[] implementors) where T : INode, new() { root.enginesRoot.BuildEntity(id, new Desc<T>(implementors)); }
	static GameObject Prefab(string name) { var go = new GameObject(name); go.SetActive(false); return go; }

	sealed class Desc<T> : EntityDescriptor where T : INode, new()
	{
		public Desc(object[] implementors) : base(new INodeBuilder[] { new NodeBuilder<T>() }, implementors) { }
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
		kwz.vfr = 0.5f;
		state.vhj(true);
		EngineHost.RunFrame();
		Assert.Equal((0.25f, 0.75f), (info.blurredSprite.color.a, info.baseSprite.color.a));
		Assert.True(info.rotatingPart.right == Quaternion.Euler(0f, 0f, 0.5f) * Vector3.right);
		Assert.True(info.NoFire.activeSelf && !info.Default.activeSelf);
		kwz.vfr = 3f;
		EngineHost.RunFrame();
		Assert.Equal((1f, 0f), (info.blurredSprite.color.a, info.baseSprite.color.a));
		state.crosshair = null;
	}

	sealed class Beam : IWeaponActiveComponent, IWeaponDisabledComponent, IWeaponOwnerComponent, IWeaponMuzzleComponent, IWeaponAimComponent, IWeaponRangeComponent
	{
		public Transform muzzle = new GameObject().transform;
		public bool IsActive() { return true; }
		public bool IsDisabled() { return false; }
		public bool IsLocalPlayer() { return true; }
		public Transform[] GetMuzzles() { return new[] { muzzle }; }
		public Vector3 GetAimPoint() { return muzzle.position + Vector3.forward; }
		public float maxRange { get { return 10f; } }
	}

	[Fact]
	public void NanoBeamFindsTargetWithinRange()
	{
		var state = Get<CrosshairState>();
		state.crosshairType = CrosshairType.NanoBeam;
		var beam = new Beam();
		beam.muzzle.position = new Vector3(100f, 0f, 0f);
		Build<NanoBeamTargetNode>(30, beam);
		var target = new GameObject("BeamTarget").AddComponent<BoxCollider>();
		target.transform.position = new Vector3(100f, 0f, 8f);
		EngineHost.RunFrame();
		Assert.True(state.nanoBeamTargetFound);
		target.transform.position = new Vector3(100f, 0f, 12f);
		EngineHost.RunFrame();
		Assert.False(state.nanoBeamTargetFound);
		state.crosshairType = CrosshairType.Default;
	}

	sealed class Motor : IMotorState
	{
		public Dispatcher<IMotorState, int> start, action;
		public Motor() { start = new Dispatcher<IMotorState, int>(this); action = new Dispatcher<IMotorState, int>(this); }
		public bool IsRunning() { return false; }
		public void SetRunning(bool running) { }
		public float GetSpeed() { return 0f; }
		public void SetSpeed(float speed) { }
		public Dispatcher<IMotorState, int> GetStartDispatcher() { return start; }
		public Dispatcher<IMotorState, int> GetStopDispatcher() { return null; }
		public Dispatcher<IMotorState, int> GetActionDispatcher() { return action; }
	}

	[Fact]
	public void ProfileStartIsForwardedToItsAction()
	{
		var motor = new Motor();
		int forwarded = -1;
		motor.action.subscribers += (sender, id) => forwarded = id;
		Build<PlayerProfileNode>(40, motor);
		int nodeId = 40;
		motor.start.Dispatch(ref nodeId);
		Assert.Equal(40, forwarded);
	}

	[Fact]
	public void SoundEventsPlayOneAtATime()
	{
		var queue = Get<SoundEventQueue>();
		var fabric = EventManager.Instance;
		queue.EnqueueSoundEvent("VoiceA");
		queue.EnqueueSoundEvent("VoiceB");
		EngineHost.RunFrame();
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
		relay.AddCharacterInputListener(input => received = input);
		var state = new CharacterInputState();
		((ICharacterInputHandler)relay).HandleCharacterInput(state);
		Assert.Same(state, received);
	}

	[Fact]
	public void SceneUtilitiesFormatFindAndCheckGround()
	{
		Assert.Equal(("950", "12K", "3M"), (SceneUtilities.FormatCompactNumber(950f), SceneUtilities.FormatCompactNumber(12500f), SceneUtilities.FormatCompactNumber(3.2e6f)));
		Assert.Equal("http://localhost/", SceneUtilities.GetBaseUrl());
		var machine = new GameObject("Walker");
		new GameObject("Gun").transform.parent = machine.transform;
		Assert.Equal("Gun", SceneUtilities.FindChildByName(machine, "Gun").name);
		var body = machine.AddComponent<Rigidbody>();
		machine.transform.position = new Vector3(200f, 2f, 0f);
		Get<HardpointService>().roots[(TargetType.Player, 7)] = machine;
		Get<bxe>().contexts[7] = new MachineSpawnContext { Buffer = new LineEndpoints { ToPosition = new Vector3(1f, 2f, 1f) } };
		var ground = new GameObject("Floor").AddComponent<BoxCollider>();
		ground.transform.position = new Vector3(200f, 0f, 0f);
		Assert.True(SceneUtilities.HasGroundBelow(body, TargetType.Player, 1f, Get<HardpointService>(), Get<bxe>()));
		ground.transform.position = new Vector3(200f, -5f, 0f);
		Assert.False(SceneUtilities.HasGroundBelow(body, TargetType.Player, 1f, Get<HardpointService>(), Get<bxe>()));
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
		EngineHost.RunFrames(40);
		Assert.False(decal.gameObject.activeSelf);
		Assert.Same(decal, pool.Spawn(prefab, new Vector3(300f, 1f, 0f), Vector3.one, 0.5f));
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
		Get<ColliderSource>().localPlayerId = 5;
		EngineHost.RunFrame();
		Assert.True(go.activeSelf);
		Get<btw>().UpdateClock(5, 40f, 7.6f, 20f);
		Get<btw>().UpdateClock(6, 1f, 1f, 1f);
		Assert.Equal("7/20", view.cyclesLabel.text);
		((PlayerDeathNotifier)Get<IIntBoolEvents>()).Notify(5, true);
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void SpeedometerHudShowsMachineSpeed()
	{
		var hud = new GameObject("SpeedometerHud");
		hud.AddComponent<SpeedometerHud>().speedLabel = hud.AddComponent<UILabel>();
		((GameObjectFactory)Get<IGameObjectFactory>()).RegisterPrefab(hud, "SpeedometerHud");
		var body = new GameObject("Car").AddComponent<Rigidbody>();
		body.velocity = new Vector3(3f, 0f, 4f);
		new GameObject("Speedo").AddComponent<CubeSpeedometer>().transform.parent = body.transform;
		new SpeedometerHudController().Initialize(body, root.ticker, Get<IGameObjectFactory>(), Get<ItemNotifier>());
		EngineHost.RunFrame();
		Assert.Equal("5", GameObject.Find("SpeedometerHud(Clone)").GetComponent<UILabel>().text);
	}

	sealed class Emp : IEmpLocatorEffectsComponent, IEmpLocatorTransformComponent, IEmpLocatorOwnerComponent, IEmpStunDurationComponent, IEmpStunActivationComponent
	{
		public GameObject stunMainEffectAllyPrefab { get; } = Prefab("StunMain");
		public GameObject stunMainEffectEnemyPrefab { get; } = Prefab("StunMainEnemy");
		public GameObject machineStunEffectAllyPrefab { get; } = Prefab("MachineStun");
		public GameObject machineStunEffectEnemyPrefab { get; } = Prefab("MachineStunEnemy");
		public GameObject machineRecoverEffectAllyPrefab { get; } = Prefab("Recover");
		public GameObject machineRecoverEffectEnemyPrefab { get; } = Prefab("RecoverEnemy");
		public GameObject crackDecalAllyPrefab { get; } = Prefab("EmpCrack");
		public GameObject crackDecalEnemyPrefab { get; } = Prefab("EmpCrackEnemy");
		public GameObject glowFloorEffectAllyPrefab { get; } = Prefab("Glow");
		public GameObject glowFloorEffectEnemyPrefab { get; } = Prefab("GlowEnemy");
		public Dispatcher<IEmpLocatorEffectsComponent, GlowFloorEffectData> playGlowFloorEffect { get; }
		public Dispatcher<IEmpStunActivationComponent, int> activateEmpStun { get; }
		public Transform empLocatorTransform { get; } = new GameObject().transform;
		public bool isOnMyTeam { get { return true; } }
		public float stunDuration { get { return 2f; } }
		public Emp()
		{
			playGlowFloorEffect = new Dispatcher<IEmpLocatorEffectsComponent, GlowFloorEffectData>(this);
			activateEmpStun = new Dispatcher<IEmpStunActivationComponent, int>(this);
			crackDecalAllyPrefab.AddComponent<CrackDecalProjectorAutoRecycleBehaviour>();
			crackDecalEnemyPrefab.AddComponent<CrackDecalProjectorAutoRecycleBehaviour>();
		}
	}

	sealed class StunnedMachine : IMachineStunComponent, IRigidbodyHolder, IMachineOwnerComponent
	{
		public Rigidbody body = new GameObject("Stunned").AddComponent<Rigidbody>();
		public bool stunned { get; set; }
		public int stunningEmpLocator { get { return 50; } }
		public Dispatcher<IMachineStunComponent, int> machineStunned { get; }
		public bool ownedByMe { get { return false; } }
		public StunnedMachine() { machineStunned = new Dispatcher<IMachineStunComponent, int>(this); }
		public Rigidbody GetRigidbody() { return body; }
		public void SetRigidbody(Rigidbody rigidbody) { body = rigidbody; }
	}

	[Fact]
	public void EmpStunPlacesItsEffects()
	{
		var emp = new Emp();
		emp.empLocatorTransform.position = new Vector3(400f, 0f, 0f);
		Build<EmpDeviceNode>(50, emp);
		int locatorId = 50;
		emp.activateEmpStun.Dispatch(ref locatorId);
		Assert.True(GameObject.Find("StunMain").transform.position == new Vector3(400f, 0f, 0f));
		Assert.True(GameObject.Find("EmpCrack").activeSelf);
		var machine = new StunnedMachine { stunned = true };
		Build<StunnableMachineNode>(51, machine);
		Get<AudioService>().nodeIds[(TargetType.Player, 8)] = 51;
		Get<ColliderSource>().localPlayerId = 5;
		Get<ColliderSource>().teams[5] = 1;
		Get<ColliderSource>().teams[8] = 2;
		int machineId = 51;
		machine.machineStunned.Dispatch(ref machineId);
		Assert.Same(machine.body.transform, GameObject.Find("MachineStunEnemy").transform.parent);
	}

	sealed class Legs : LegGroundProbe
	{
		public Legs() { LegSystem = new LegSystem(); }
		public float ground { get { return groundDistance; } }
		public override void SimulateLegs(float deltaTime) { foreach (CubeLeg leg in legs) { UpdateLegVelocity(leg, deltaTime); ProbeGround(leg, deltaTime); } }
		public override void AnimateLegs(float deltaTime) { }
	}

	[Fact]
	public void LegProbeFindsGroundBelowTheFoot()
	{
		var ground = new GameObject("LegGround").AddComponent<BoxCollider>();
		ground.transform.position = new Vector3(500f, 0f, 0f);
		var leg = new GameObject("Leg").AddComponent<CubeLeg>();
		leg.transform.position = new Vector3(500f, 2f, 0f);
		leg.maxLegLength = 3f;
		var probe = new Legs();
		probe.AddLeg(leg);
		probe.SimulateLegs(0.02f);
		probe.SimulateLegs(0.02f);
		Assert.True(leg.legData.grounded);
		Assert.Equal(1.5f, probe.ground, 3);
		Assert.True(leg.legData.aflm == new Vector3(500f, 0.5f, 0f));
		ground.transform.position = new Vector3(500f, -5f, 0f);
		probe.SimulateLegs(0.02f);
		Assert.False(leg.legData.grounded);
	}

	sealed class Sound : IFloatAccessor, IDispatcherHolder
	{
		float _timer;
		public Dispatcher<IDispatcherHolder, int> stop;
		public Sound() { stop = new Dispatcher<IDispatcherHolder, int>(this); }
		public float __nede8492c6398bcf096ff73be() { return _timer; }
		public void SetFloat(float value) { _timer = value; }
		public Dispatcher<IDispatcherHolder, int> __n37d09b254c80cbfe83b96edf() { return stop; }
	}

	sealed class Part : ads, IForceActiveComponent, IForceAppliedComponent, IOwnerIdComponent, ILevelComponent, ILiftAudioLevelComponent
	{
		public int owner, level;
		public bool disabled;
		public Dispatcher<ads, int> status;
		public Part() { status = new Dispatcher<ads, int>(this); }
		public Dispatcher<ads, int> __ndeef33de057c09cfa13daba1() { return status; }
		public bool __n10fcd162071b8013c58a92fb() { return disabled; }
		public bool __n349c62a531982f737ac567df() { return true; }
		public bool forceApplied { get { return false; } }
		public int __n7cf884d23ab5f6de68945379() { return owner; }
		int ILevelComponent.level { get { return level; } }
		public int audioLevel { get; set; }
	}

	[Fact]
	public void ForceLevelLoopsPlayAndStop()
	{
		var audio = new GameObject("CubeAudio");
		var config = new SoundConfig();
		for (int i = 0; i < 6; i++) { config.loopEvents[i] = "Loop" + i; config.fadedLoopEvents[i] = "Fade" + i; config.tailEvents[i] = "Tail" + i; }
		var sound = new Sound();
		Build<SoundNode>(60, sound, config, new AudioHolder { audioGO = audio }, new SoundState(), new SoundTiming());
		Build<ForceNode>(61, new Part { owner = 60, level = 2 });
		EngineHost.RunFrames(2);
		Assert.True(EventManager.Instance.IsEventActive("Loop1", audio) && EventManager.Instance.IsEventActive("Fade1", audio));
		int id = 60;
		sound.stop.Dispatch(ref id);
		Assert.False(EventManager.Instance.IsEventActive("Loop1", audio));
	}

	sealed class Owner : IBoolStateSource, ITransformComponent
	{
		public Dispatcher<IBoolStateSource, int> closed;
		public Transform T { get; } = new GameObject("Popup").transform;
		public Owner() { closed = new Dispatcher<IBoolStateSource, int>(this); }
		public bool IsRunning() { return false; }
		public void SetRunning(bool running) { }
		public bool IsReady() { return false; }
		public void SetReady(bool ready) { }
		public Dispatcher<IBoolStateSource, int> GetDispatcher() { return closed; }
	}

	[Fact]
	public void OwnerIsHiddenWhenItsStateFires()
	{
		var owner = new Owner();
		Build<OwnerNode>(70, owner);
		int id = 70;
		owner.closed.Dispatch(ref id);
		Assert.False(owner.T.gameObject.activeSelf);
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
		EngineHost.RunFrames(320);
		Assert.True(har.armedEffect.activeSelf && EventManager.Instance.IsEventActive("HAR_Armed_Hum", har.gameObject));
		var activator = Get<CubeActivator>();
		bool released = false;
		activator.AddListener(() => released = true);
		activator.StartCharge();
		EngineHost.RunFrames(30);
		activator.ReleaseCharge(true);
		Assert.True(released && activator.HasFiredSfx() && !har.armedEffect.activeSelf);
		Assert.Equal(5f, machine.velocity.y, 3);
		Assert.True(EventManager.Instance.IsEventActive("HarFire", har.gameObject));
	}

	[Fact]
	public void DamagedPlayerGetsHitEffectAndSound()
	{
		var prefab = new GameObject("HitEffect");
		prefab.AddComponent<ParticleSystem>();
		((GameObjectFactory)Get<IGameObjectFactory>()).RegisterPrefab(prefab, "HitEffect");
		var body = new GameObject("Target").AddComponent<Rigidbody>();
		body.centerOfMass = new Vector3(0f, 1f, 0f);
		Get<PlayerStats2>().activeTargets.Add((TargetType.Player, 9));
		Get<AudioService>().nodeIds[(TargetType.Player, 9)] = 80;
		Get<NodeFactory>().rigidbodies[(TargetType.Player, 80)] = body;
		Get<PlayerStats2>().ReportDamage(5, 9, 30, TargetType.Player);
		var effect = body.transform.Find("HitEffect(Clone)");
		Assert.True(effect.localPosition == new Vector3(0f, 1f, 0f));
		Assert.True(EventManager.Instance.IsEventActive("PlayerHitImpact", effect.gameObject));
	}

	sealed class Lift : em, cdt, IPowerState, ILiftAudioLevelComponent
	{
		public bool lifting { get; set; }
		public bool lowering { get; set; }
		public string playingAudio { get; set; } = "";
		public float currentPower { get; set; }
		public float power { get; set; }
		public float powerChangeRate { get { return 0f; } }
		public int audioLevel { get; set; }
	}

	[Fact]
	public void LiftPartsPlayTheirLevelAudioAndPower()
	{
		var audio = new GameObject("LiftAudio");
		var lift = new Lift { lifting = true, power = 0.8f };
		Build<bzh>(90, new AudioHolder { audioGO = audio }, lift);
		var part = new Part { owner = 90, audioLevel = 3 };
		Build<bjy>(91, part);
		Assert.True(EventManager.Instance.IsEventActive("LiftLoop_3", audio));
		EngineHost.RunFrame();
		Assert.Equal(0.8f, EventManager.Instance.Parameters[("LiftLoop_3", "LiftingPower", audio)]);
		part.disabled = true;
		int id = 91;
		part.status.Dispatch(ref id);
		Assert.False(EventManager.Instance.IsEventActive("LiftLoop_3", audio));
	}
}
