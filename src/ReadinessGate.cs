/*
 * Decides when a refresh may run by timestamping battle events and passing them on to subscribers.
 * After injection it listens for chunk damage by the local player, equipment reloads, data store
 * changes and, if enabled in config, the local player's death. Each event updates lastEventTime or
 * dataChanged and raises onReady or onDataChanged. ShouldRefresh reads that state, and
 * OnFrameworkDestroyed detaches the listeners.
 */
using System;
using System.Runtime.CompilerServices;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

internal sealed class ReadinessGate : Svelto.Context.IWaitForFrameworkDestruction, IDependenciesInjectedListener, IRequestPolicy
{
	private float lastEventTime;

	private bool dataChanged;

	private Action onReady;

	private Action onRefresh;

	private Action onCancel;

	private Action onDataChanged;

	private EventDispatcher damageEvents;

	private ColliderSource targetChecker;

	private EquipmentModel equipment;

	private IIntBoolEvents dataStore;

	private WeaponService weaponEvents;

	private Action<EntityDiedEvent> onEntityDied;

	public ReadinessGate()
	{
		// Starting at -10 means the 10 second window in ShouldRefresh is already over once
		// Time.time passes 0.
		lastEventTime = -10f;
		// Empty delegates let these events be invoked without null checks when nobody has
		// subscribed.
		onReady = delegate
		{
		};
		onRefresh = delegate
		{
		};
		onCancel = delegate
		{
		};
		onDataChanged = delegate
		{
		};
	}

	/// <summary>
	/// Synchronized locks the instance, so add and remove calls from different threads do not lose
	/// handlers.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	[SpecialName]
	public void AddReadyHandler(Action handler)
	{
		onReady += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	[SpecialName]
	public void RemoveReadyHandler(Action handler)
	{
		onReady -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	[SpecialName]
	public void AddRefreshHandler(Action handler)
	{
		onRefresh += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	[SpecialName]
	public void RemoveRefreshHandler(Action handler)
	{
		onRefresh -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	[SpecialName]
	public void AddCancelHandler(Action handler)
	{
		onCancel += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	[SpecialName]
	public void RemoveCancelHandler(Action handler)
	{
		onCancel -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	[SpecialName]
	public void AddDataHandler(Action handler)
	{
		onDataChanged += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	[SpecialName]
	public void RemoveDataHandler(Action handler)
	{
		onDataChanged -= handler;
	}

	void IDependenciesInjectedListener.OnDependenciesInjected()
	{
		DamageEvents.AddChunkDamageListener(new Action<ChunkDamageEvent>(OnChunkDamage));
		Equipment.Reloaded += new Action(OnEquipmentLoaded);
		// The data store listener is attached only while the skip-refresh preference is off.
		if (!PreferenceStore.IsOn(ConfigProvider.GetSkipRefreshPreferenceKey()))
		{
			DataStore.AddListener(new Action<int, bool>(OnDataStoreChanged));
		}
		if (ConfigProvider.IsRefreshOnBattleEventsEnabled())
		{
			// The lambda is kept in onEntityDied so the same instance can be removed later; a
			// local player death also clears dataChanged.
			WeaponEvents.AddEntityDiedListener(onEntityDied = new Action<EntityDiedEvent>((EntityDiedEvent died) =>
			{
				if (TargetChecker.IsLocalPlayer(TargetType.Player, died.targetId))
				{
					lastEventTime = Time.time;
					dataChanged = false;
					onReady();
				}
			}));
		}
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		// Delegates built from the same method and target compare equal, so these new instances
		// match the ones added earlier; the null checks cover dependencies never injected.
		if (DamageEvents != null)
		{
			DamageEvents.RemoveChunkDamageListener(new Action<ChunkDamageEvent>(OnChunkDamage));
		}
		if (Equipment != null)
		{
			Equipment.Reloaded -= new Action(OnEquipmentLoaded);
		}
		if (DataStore != null)
		{
			DataStore.RemoveListener(new Action<int, bool>(OnDataStoreChanged));
		}
		if (onEntityDied != null)
		{
			WeaponEvents.RemoveEntityDiedListener(onEntityDied);
		}
	}

	[Inject]
	public EventDispatcher DamageEvents
	{
		private get
		{
			return damageEvents;
		}
		set
		{
			damageEvents = value;
		}
	}

	[Inject]
	public ColliderSource TargetChecker
	{
		private get
		{
			return targetChecker;
		}
		set
		{
			targetChecker = value;
		}
	}

	[Inject]
	public EquipmentModel Equipment
	{
		private get
		{
			return equipment;
		}
		set
		{
			equipment = value;
		}
	}

	[Inject]
	public IIntBoolEvents DataStore
	{
		private get
		{
			return dataStore;
		}
		set
		{
			dataStore = value;
		}
	}

	[Inject]
	public WeaponService WeaponEvents
	{
		private get
		{
			return weaponEvents;
		}
		set
		{
			weaponEvents = value;
		}
	}

	[SpecialName]
	public float GetTimeout()
	{
		return 10f;
	}

	[SpecialName]
	public bool ShouldRefresh()
	{
		// A refresh is allowed when battle-event gating is off, when the data store changed, or
		// more than 10 seconds after the last event: an event at 30 s blocks refreshes until
		// Time.time passes 40 s.
		if (!ConfigProvider.IsRefreshOnBattleEventsEnabled())
		{
			return true;
		}
		if (dataChanged)
		{
			return true;
		}
		if (Time.time > lastEventTime + 10f)
		{
			return true;
		}
		return false;
	}

	public void TriggerRefresh()
	{
		onRefresh();
	}

	public void TriggerCancel()
	{
		onCancel();
	}

	private void OnDataStoreChanged(int id, bool value)
	{
		dataChanged = true;
		onDataChanged();
	}

	private void OnEquipmentLoaded()
	{
		lastEventTime = Time.time;
		onReady();
		// The handler detaches itself, so onReady fires only for the first reload after injection.
		Equipment.Reloaded -= new Action(OnEquipmentLoaded);
	}

	private void OnChunkDamage(ChunkDamageEvent damage)
	{
		if (damage.shotByLocalPlayer)
		{
			lastEventTime = Time.time;
			onReady();
		}
	}
}
