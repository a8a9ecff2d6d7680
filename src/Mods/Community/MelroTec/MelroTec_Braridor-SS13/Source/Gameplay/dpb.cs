using System;

// Tells when a machine (a garage slot, by id) is loaded into build mode.
internal sealed class dpb
{
	private Action<uint> _onLoaded = delegate { };

	public void akyq(Action<uint> listener)
	{
		_onLoaded += listener;
	}

	public void akyr(Action<uint> listener)
	{
		_onLoaded -= listener;
	}

	public void Dispatch(uint slotId)
	{
		_onLoaded(slotId);
	}
}
