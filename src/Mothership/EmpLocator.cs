using Simulation;
using Svelto.ECS;
using Svelto.ECS.Legacy;
using UnityEngine;

// An EMP locator as its prefab holds it: the effects it shows for allies and enemies, whose side it is on, how long its
// stun lasts, and the dispatchers that tell of its stun and of its glow on the floor.
internal sealed class EmpLocator : MonoBehaviour, IEmpLocatorEffectsComponent, IEmpLocatorTransformComponent, IEmpLocatorOwnerComponent, IEmpStunDurationComponent, IEmpStunActivationComponent, IEntityDescriptorHolder
{
	public GameObject stunMainEffectAllyPrefab { get; set; }
	public GameObject stunMainEffectEnemyPrefab { get; set; }
	public GameObject machineStunEffectAllyPrefab { get; set; }
	public GameObject machineStunEffectEnemyPrefab { get; set; }
	public GameObject machineRecoverEffectAllyPrefab { get; set; }
	public GameObject machineRecoverEffectEnemyPrefab { get; set; }
	public GameObject crackDecalAllyPrefab { get; set; }
	public GameObject crackDecalEnemyPrefab { get; set; }
	public GameObject glowFloorEffectAllyPrefab { get; set; }
	public GameObject glowFloorEffectEnemyPrefab { get; set; }
	public bool isOnMyTeam { get; set; }
	public float stunDuration { get; set; }
	public Dispatcher<IEmpLocatorEffectsComponent, GlowFloorEffectData> playGlowFloorEffect { get; private set; }
	public Dispatcher<IEmpStunActivationComponent, int> activateEmpStun { get; private set; }

	public Transform empLocatorTransform { get { return transform; } }

	private void Awake()
	{
		playGlowFloorEffect = new Dispatcher<IEmpLocatorEffectsComponent, GlowFloorEffectData>(this);
		activateEmpStun = new Dispatcher<IEmpStunActivationComponent, int>(this);
	}

	public EntityDescriptor BuildDescriptorType(object[] extraImplementors) { return new EmpLocatorEntityDescriptor(new object[] { this }); }
}

internal sealed class EmpLocatorEntityDescriptor : EntityDescriptor
{
	public EmpLocatorEntityDescriptor(object[] implementors) : base(new INodeBuilder[] { new NodeBuilder<EmpDeviceNode>() }, implementors) { }
}
