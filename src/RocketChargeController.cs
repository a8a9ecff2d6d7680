/*
 * Tracks rocket launcher charge levels per player and drives the local player's charge sounds and
 * target indicators. Item pickups store charges per player and per item. When the local player's
 * highest charge changes, listeners are notified and one of four sound events plays while the rest
 * are stopped. At level 3, Tick advances a timer parameter. OnDependenciesInjected must run first,
 * because it creates the per-player map and subscribes to player removal.
 */
using Fabric;
using Svelto.Context;
using Svelto.IoC;
using Svelto.Ticker;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class RocketChargeController : IWaitForFrameworkDestruction, IDependenciesInjectedListener, ITickable, ITickableBase
{
	/// <summary>
	/// Maps each player ID to a map from item ID to charge. Items whose charge is 0 are removed, so
	/// an empty inner map means no charge at all.
	/// </summary>
	private Dictionary<int, Dictionary<int, int>> chargesByPlayer;

	/// <summary>
	/// Holds the local player's rocket launcher charges, rebuilt on each rocket update.
	/// </summary>
	private Dictionary<int, int> rocketCharges = new Dictionary<int, int>();

	/// <summary>
	/// Only rocket launcher items are recorded, and every item that gets a charge gets a category
	/// first. This is why UpdateChargeState can index this map without a key check.
	/// </summary>
	private Dictionary<int, ItemCategory> itemCategories = new Dictionary<int, ItemCategory>();

	/// <summary>
	/// The last level that had sounds applied; only the values 0 to 3 are ever stored.
	/// </summary>
	private int chargeLevel;

	/// <summary>
	/// Seconds spent at level 3, capped at 3 and reset whenever level 3 is entered.
	/// </summary>
	private float chargeTime;

	private Action<int> onChargeLevelChanged = delegate
	{
	};

	private EventDispatcher playerEvents;

	private AudioService targetLookup;

	private ColliderSource localPlayer;

	private ItemEventBus itemDispatcher;

	private TargetPool targetIndicators;

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddStateListener(Action<int> listener)
	{
		onChargeLevelChanged += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveStateListener(Action<int> listener)
	{
		onChargeLevelChanged -= listener;
	}

	void IDependenciesInjectedListener.OnDependenciesInjected()
	{
		PlayerEvents.AddPlayerRemovedListener(OnPlayerRemoved);
		chargesByPlayer = new Dictionary<int, Dictionary<int, int>>();
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		PlayerEvents.RemovePlayerRemovedListener(OnPlayerRemoved);
	}

	[Inject]
	internal EventDispatcher PlayerEvents
	{
		private get
		{
			return playerEvents;
		}
		set
		{
			playerEvents = value;
		}
	}

	[Inject]
	internal AudioService TargetLookup
	{
		private get
		{
			return targetLookup;
		}
		set
		{
			targetLookup = value;
		}
	}

	[Inject]
	internal ColliderSource LocalPlayer
	{
		private get
		{
			return localPlayer;
		}
		set
		{
			localPlayer = value;
		}
	}

	[Inject]
	internal ItemEventBus ItemDispatcher
	{
		private get
		{
			return itemDispatcher;
		}
		set
		{
			itemDispatcher = value;
		}
	}

	[Inject]
	internal TargetPool TargetIndicators
	{
		private get
		{
			return targetIndicators;
		}
		set
		{
			targetIndicators = value;
		}
	}

	/// <summary>
	/// Example: with chargeTime at 2.9 and a delta of 0.2, the sum of 3.1 is clamped to 3. Later
	/// ticks then stop updating until level 3 is entered again.
	/// </summary>
	public void Tick(float deltaTime)
	{
		if (chargeLevel == 3 && chargeTime < 3f)
		{
			chargeTime += deltaTime;
			if (chargeTime > 3f)
			{
				chargeTime = 3f;
			}
			EventManager.Instance.SetParameter(StringLookup.Get(-1237804737), StringLookup.Get(-1237804729), chargeTime, null);
		}
	}

	/// <summary>
	/// Only rocket launchers update charges. Every pickup is still dispatched as block info,
	/// flagged when the charge equals 3.
	/// </summary>
	public void ApplyItemPickup(int itemId, int playerId, int charge, Byte3 position, ItemCategory category)
	{
		if (category == ItemCategory.RocketLauncher)
		{
			itemCategories[itemId] = category;
			SetCharge(playerId, itemId, charge);
			UpdateChargeState(playerId, category);
		}
		BlockInfo blockInfo = new BlockInfo(itemId, playerId, TargetLookup.GetNodeId(Simulation.Hardware.Weapons.TargetType.Player, playerId), charge == 3, position);
		ItemDispatcher.Dispatch(ref blockInfo);
	}

	/// <summary>
	/// Reports whether the local player holds a positive charge on the given item ID.
	/// </summary>
	private bool HasChargeOnLocalPlayer(int itemId)
	{
		if (!chargesByPlayer.ContainsKey(LocalPlayer.GetLocalPlayerId()))
		{
			return false;
		}
		Dictionary<int, int> dictionary = chargesByPlayer[LocalPlayer.GetLocalPlayerId()];
		if (dictionary.ContainsKey(itemId))
		{
			return dictionary[itemId] > 0;
		}
		return false;
	}

	/// <summary>
	/// The removed ID is checked as an item key on the local player, its own player map is emptied,
	/// and it is removed as an item key from every player's map. Charge state is then recomputed
	/// either for the local player or for that ID.
	/// </summary>
	private void OnPlayerRemoved(int id)
	{
		bool hadCharge = HasChargeOnLocalPlayer(id);
		if (chargesByPlayer.ContainsKey(id))
		{
			chargesByPlayer[id].Clear();
		}
		using (Dictionary<int, Dictionary<int, int>>.Enumerator enumerator = chargesByPlayer.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Dictionary<int, int> value = enumerator.Current.Value;
				if (value.ContainsKey(id))
				{
					value.Remove(id);
				}
			}
		}
		if (hadCharge)
		{
			if (itemCategories.ContainsKey(id))
			{
				UpdateChargeState(LocalPlayer.GetLocalPlayerId(), itemCategories[id]);
			}
		}
		else if (itemCategories.ContainsKey(id))
		{
			UpdateChargeState(id, itemCategories[id]);
		}
	}

	private void UpdateChargeState(int playerId, ItemCategory category)
	{
		// Only the local player's charges drive sounds and indicators; the calls for other players
		// return here.
		if (playerId != LocalPlayer.GetLocalPlayerId() || !chargesByPlayer.ContainsKey(playerId))
		{
			return;
		}
		Dictionary<int, int> dictionary = chargesByPlayer[playerId];
		if (category == ItemCategory.RocketLauncher)
		{
			rocketCharges.Clear();
			using (Dictionary<int, int>.Enumerator enumerator = dictionary.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<int, int> current = enumerator.Current;
					if (itemCategories[current.Key] == ItemCategory.RocketLauncher)
					{
						rocketCharges[current.Key] = current.Value;
					}
				}
			}
			TargetIndicators.SyncTargets(dictionary);
		}
		// No charges and already at level 0 means there is nothing to switch off.
		if (dictionary.Count == 0 && chargeLevel == 0)
		{
			return;
		}
		int num = GetMaxCharge(playerId);
		// Listeners hear the new level before the sounds change. A value outside 0 to 3 still
		// notifies them but leaves chargeLevel as it was.
		if (GetMaxCharge(playerId) != chargeLevel)
		{
			onChargeLevelChanged(num);
			switch (num)
			{
			case 0:
				EventManager.Instance.PostEvent(StringLookup.Get(-1237804726), EventAction.PlaySound);
				EventManager.Instance.PostEvent(StringLookup.Get(-1237804905), EventAction.StopSound);
				EventManager.Instance.PostEvent(StringLookup.Get(-1237804872), EventAction.StopSound);
				EventManager.Instance.PostEvent(StringLookup.Get(-1237804737), EventAction.StopSound);
				chargeLevel = 0;
				break;
			case 1:
				EventManager.Instance.PostEvent(StringLookup.Get(-1237804726), EventAction.StopSound);
				EventManager.Instance.PostEvent(StringLookup.Get(-1237804905), EventAction.PlaySound);
				EventManager.Instance.PostEvent(StringLookup.Get(-1237804872), EventAction.StopSound);
				EventManager.Instance.PostEvent(StringLookup.Get(-1237804737), EventAction.StopSound);
				chargeLevel = 1;
				break;
			case 2:
				EventManager.Instance.PostEvent(StringLookup.Get(-1237804726), EventAction.StopSound);
				EventManager.Instance.PostEvent(StringLookup.Get(-1237804905), EventAction.StopSound);
				EventManager.Instance.PostEvent(StringLookup.Get(-1237804872), EventAction.PlaySound);
				EventManager.Instance.PostEvent(StringLookup.Get(-1237804737), EventAction.StopSound);
				chargeLevel = 2;
				break;
			case 3:
				EventManager.Instance.PostEvent(StringLookup.Get(-1237804726), EventAction.StopSound);
				EventManager.Instance.PostEvent(StringLookup.Get(-1237804905), EventAction.StopSound);
				EventManager.Instance.PostEvent(StringLookup.Get(-1237804872), EventAction.StopSound);
				EventManager.Instance.PostEvent(StringLookup.Get(-1237804737), EventAction.PlaySound);
				chargeLevel = 3;
				chargeTime = 0f;
				break;
			}
		}
	}

	/// <summary>
	/// Returns the highest charge in the player's map, or 0 if it is empty. For {5:2, 7:3} it
	/// returns 3. The player must already have an entry.
	/// </summary>
	private int GetMaxCharge(int playerId)
	{
		Dictionary<int, int> dictionary = chargesByPlayer[playerId];
		if (dictionary.Count == 0)
		{
			return 0;
		}
		int num = 0;
		using (Dictionary<int, int>.Enumerator enumerator = dictionary.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				int value = enumerator.Current.Value;
				if (value > num)
				{
					num = value;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Creates the player's map on first use; a charge of 0 removes the item rather than storing 0.
	/// </summary>
	private void SetCharge(int playerId, int itemId, int charge)
	{
		Dictionary<int, int> value;
		if (!chargesByPlayer.ContainsKey(playerId))
		{
			value = new Dictionary<int, int>();
			chargesByPlayer[playerId] = value;
		}
		else
		{
			value = chargesByPlayer[playerId];
		}
		if (charge == 0)
		{
			value.Remove(itemId);
		}
		else
		{
			value[itemId] = charge;
		}
	}
}
