using System;

// The garage slot being shown: its listeners hear each time the player picks another.
internal sealed class dpb
{
	public uint currentSlot;
	private Action<uint> _onSlotChanged = delegate { };

	public void akyq(Action<uint> listener)
	{
		_onSlotChanged += listener;
	}

	public void akyr(Action<uint> listener)
	{
		_onSlotChanged -= listener;
	}

	// GUI: the player picked a garage slot.
	public void SelectSlot(uint slot)
	{
		currentSlot = slot;
		_onSlotChanged(slot);
	}
}
