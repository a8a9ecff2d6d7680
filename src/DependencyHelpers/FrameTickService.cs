using System;
using Svelto.Ticker;

// Calls its listeners on every frame the ticker ticks; a listener may remove itself while being called.
internal sealed class FrameTickService : ITickable
{
	/// <summary>
	/// The empty starting delegate keeps _onTick non-null, so Tick needs no null check.
	/// </summary>
	Action _onTick = delegate { };

	public void AddOnTick(Action listener)
	{
		_onTick += listener;
	}

	public void RemoveOnTick(Action listener)
	{
		_onTick -= listener;
	}

	public void Tick(float deltaSec)
	{
		// Delegates are immutable, so a listener that removes itself mid-call leaves this tick's
		// list unchanged.
		_onTick();
	}
}
