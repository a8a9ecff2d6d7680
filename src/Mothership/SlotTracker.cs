using System;

namespace Mothership
{
	// The garage slots: tells its listeners when the robot of a slot changed (with its new version and size), and whether
	// a slot is still pending (not loaded from the server yet).
	internal sealed class SlotTracker
	{
		private Action<UniqueSlotIdentifier, uint, uint> _onSlotChanged = delegate { };

		public void AddSlotChangedListener(Action<UniqueSlotIdentifier, uint, uint> listener)
		{
			_onSlotChanged += listener;
		}

		public void RemoveSlotChangedListener(Action<UniqueSlotIdentifier, uint, uint> listener)
		{
			_onSlotChanged -= listener;
		}

		// The garage saved the robot of a slot.
		public void SlotChanged(UniqueSlotIdentifier slot, uint version, uint size)
		{
			_onSlotChanged(slot, version, size);
		}

		public void QuerySlotStatus(UniqueSlotIdentifier slot, Action<UniqueSlotIdentifier, bool> onStatus)
		{
			foreach (SlotState state in FriendListState.SlotStates.Values)
				if (state.Identifier.Equals(slot))
				{
					onStatus(slot, false);
					return;
				}
			onStatus(slot, true);
		}
	}
}
