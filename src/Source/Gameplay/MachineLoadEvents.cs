using System;

// Tells when a machine (a garage slot, by id) is loaded into build mode, and keeps which one is.
internal sealed class MachineLoadEvents
{
	public uint currentSlot;

	/// <summary>
	/// Starts as an empty delegate, so Dispatch needs no null check when nobody listens.
	/// </summary>
	private Action<uint> _onLoaded = delegate { };

	public void AddLoadedListener(Action<uint> listener)
	{
		_onLoaded += listener;
	}

	public void RemoveLoadedListener(Action<uint> listener)
	{
		_onLoaded -= listener;
	}

	public void Dispatch(uint slotId)
	{
		// Set before listeners run, so they read the slot just loaded.
		currentSlot = slotId;
		_onLoaded(slotId);
	}
}
