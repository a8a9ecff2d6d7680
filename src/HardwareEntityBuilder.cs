/*
 * On each entity-died event from the weapon service, walks the parts of the machine carried in the
 * event's context and wires each part into the entity system. Parts with item data are split into
 * modules, boosters and weapons. Each gets its owner details set and an entity built from its
 * descriptor holder, and all chainguns on one machine share a single ChaingunData and audio entity
 * group. Parts without item data get entities only if they are movement parts or wheel collider
 * creators. The listener is added after injection and removed on framework destruction.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.ECS;
using Utility;
using UnityEngine;
using Svelto.IoC;

internal sealed class HardwareEntityBuilder : IWaitForFrameworkDestruction, IDependenciesInjectedListener
{
	/// <summary>
	/// Keyed by machine id. It holds the data created for the first chaingun on that machine, which
	/// every later chaingun on the same machine reuses.
	/// </summary>
	private Dictionary<int, ChaingunData> chaingunData = new Dictionary<int, ChaingunData>();
	/// <summary>
	/// Descriptors whose module entity group has already been built. Entries are never removed, so
	/// each descriptor gets one group for the builder's lifetime.
	/// </summary>
	private HashSet<ItemDescriptor> builtModuleDescriptors = new HashSet<ItemDescriptor>();
	private WeaponService eventBus;
	private ColliderSource dataProvider;
	private IEntityFactory entityFactory;

	void IDependenciesInjectedListener.OnDependenciesInjected()
	{
		EventBus.AddListener(BuildHardwareEntities);
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		EventBus.RemoveListener(BuildHardwareEntities);
	}

	[Inject]
	internal WeaponService EventBus
	{
		private get
		{
			return eventBus;
		}
		set
		{
			eventBus = value;
		}
	}

	[Inject]
	internal ColliderSource DataProvider
	{
		private get
		{
			return dataProvider;
		}
		set
		{
			dataProvider = value;
		}
	}

	[Inject]
	internal IEntityFactory EntityFactory
	{
		private get
		{
			return entityFactory;
		}
		set
		{
			entityFactory = value;
		}
	}

	private void BuildHardwareEntities(EntityDiedEvent entityEvent)
	{
		MachineSpawnContext context = entityEvent.Context;
		int playerId = entityEvent.targetId;
		int teamId = DataProvider.GetTeam(TargetType.Player, playerId);
		int machineId = context.EntityId;
		for (int i = context.Parts.Count - 1; i >= 0; i--)
		{
			ChunkDamageEntry part = context.Parts[i];
			ItemDescriptor itemDescriptor = part.GetCubeInfo().itemData;
			if (itemDescriptor != null)
			{
				// Owner flags are looked up again for each part, from the same player id.
				Transform partTransform = context.CubeGrid.GetCubeObject(part.gridPosition).transform;
				bool isMainPlayer = entityEvent.IsMainPlayer;
				bool isLocalPlayer = DataProvider.IsLocalPlayer(TargetType.Player, playerId);
				bool isAlly = DataProvider.IsOnMyTeam(TargetType.Player, playerId);
				if (itemDescriptor is ModuleItem)
				{
					// Used without a null check, so every module part must carry a
					// BaseModuleMonoBehaviour.
					Simulation.Hardware.BaseModuleMonoBehaviour module = partTransform.GetComponent<Simulation.Hardware.BaseModuleMonoBehaviour>();
					module.SetOwner(playerId, teamId, machineId, isLocalPlayer, isAlly, isMainPlayer);
					// The first target's rigidbody serves as the machine body for every module.
					module.SetMachineRigidBody(context.Targets[0].Rigidbody);
					LineEndpoints dimensions = context.Dimensions;
					module.SetMachineDimensionData(dimensions.FromPosition, dimensions.ToPosition);
					BuildDescriptorEntity(partTransform);
					if (!builtModuleDescriptors.Contains(itemDescriptor))
					{
						// Built only the first time this descriptor is seen; the group id comes
						// from the item's category and size.
						EntityFactory.BuildEntityGroup(EntityDescriptorFactory.GetItemId(itemDescriptor.itemCategory, itemDescriptor.itemSize), new ActorEntityDescriptor(new object[] { new AmountHolder() }));
						builtModuleDescriptors.Add(itemDescriptor);
					}
				}
				else if (itemDescriptor is BoosterItem)
				{
					Simulation.BaseBoosterMonobehaviour booster = partTransform.GetComponent<Simulation.BaseBoosterMonobehaviour>();
					if (booster != null)
					{
						booster.SetOwner(playerId);
					}
					BuildDescriptorEntity(partTransform);
				}
				else
				{
					// A weapon part without a BaseWeaponMonoBehaviour still gets its raycast
					// assignment and an entity.
					BaseWeaponMonoBehaviour weapon = partTransform.GetComponent<BaseWeaponMonoBehaviour>();
					if (weapon != null)
					{
						weapon.SetOwner(playerId, teamId, machineId, isLocalPlayer, isAlly, isMainPlayer);
						weapon.SetGridPos(part.gridPosition);
					}
					AssignWeaponRaycast(partTransform);
					if (itemDescriptor.itemCategory == ItemCategory.Chaingun)
					{
						BuildChaingunEntity(machineId, playerId, teamId, isLocalPlayer, isAlly, isMainPlayer, partTransform, itemDescriptor);
					}
					else
					{
						BuildDescriptorEntity(partTransform);
					}
				}
			}
			else
			{
				Transform cubeTransform = context.CubeGrid.GetCubeObject(part.gridPosition).transform;
				Simulation.Hardware.Movement.MovementPartOwnerComponentImplementor movementOwner = cubeTransform.GetComponent<Simulation.Hardware.Movement.MovementPartOwnerComponentImplementor>();
				if (movementOwner != null)
				{
					bool isMainPlayer = entityEvent.IsMainPlayer;
					bool isLocalPlayer = DataProvider.IsLocalPlayer(TargetType.Player, playerId);
					movementOwner.SetOwner(machineId, isLocalPlayer, isMainPlayer);
					// A cube with a movement owner must also carry an IEntityDescriptorHolder,
					// because the result is used unchecked.
					EntityFactory.BuildEntity(cubeTransform.gameObject.GetInstanceID(), cubeTransform.GetComponent<IEntityDescriptorHolder>().BuildDescriptorType(null));
				}
				Simulation.WheelColliderCreator wheelCreator = cubeTransform.GetComponent<Simulation.WheelColliderCreator>();
				if (wheelCreator != null)
				{
					// Keyed by the transform's instance id, whereas the other entities here use
					// the GameObject's.
					EntityFactory.BuildEntity(cubeTransform.GetInstanceID(), new WheelCreatorDescriptor(new object[] { wheelCreator }));
				}
			}
		}
	}

	private void BuildChaingunEntity(int machineId, int playerId, int teamId, bool isLocalPlayer, bool isAlly, bool isMainPlayer, Transform weaponTransform, ItemDescriptor itemDescriptor)
	{
		ChaingunData data;
		// For two chainguns on machine 5, the first creates the data and audio group 5, and the
		// second reuses both. The second keeps the first one's owner flags, and each gets its own
		// weapon entity.
		if (!chaingunData.TryGetValue(machineId, out data))
		{
			data = new ChaingunData(playerId, teamId, machineId, isLocalPlayer, isAlly, isMainPlayer, itemDescriptor);
			chaingunData.Add(machineId, data);
			EntityFactory.BuildEntityGroup(machineId, new AudioEntityDescriptor(new object[] { data }));
		}
		IEntityDescriptorHolder descriptorHolder = weaponTransform.gameObject.GetComponent<IEntityDescriptorHolder>();
		if (descriptorHolder != null)
		{
			EntityFactory.BuildEntity(weaponTransform.gameObject.GetInstanceID(), descriptorHolder.BuildDescriptorType(new object[] { data }));
		}
		else
		{
			// A chaingun without a descriptor holder only logs a warning and gets no weapon
			// entity, though the shared data may already exist.
			Console.LogWarning(StringLookup.Get(-1237801849));
		}
	}

	private void BuildDescriptorEntity(Transform partTransform)
	{
		IEntityDescriptorHolder descriptorHolder = partTransform.gameObject.GetComponent<IEntityDescriptorHolder>();
		if (descriptorHolder != null)
		{
			EntityFactory.BuildEntity(partTransform.gameObject.GetInstanceID(), descriptorHolder.BuildDescriptorType(null));
		}
		else
		{
			// A part without a descriptor holder gets no entity, only a warning.
			Console.LogWarning(StringLookup.Get(-1237801849));
		}
	}

	private void AssignWeaponRaycast(Transform weaponTransform)
	{
		WeaponAimingMonoBehaviour aiming = weaponTransform.GetComponent<WeaponAimingMonoBehaviour>();
		if (aiming != null)
		{
			// The raycast comes from the object that FindParentRigidbodyObject returns for the
			// weapon.
			aiming.SetWeaponRaycast(SceneUtilities.FindParentRigidbodyObject(weaponTransform).GetComponent<WeaponRaycast>());
		}
	}
}
