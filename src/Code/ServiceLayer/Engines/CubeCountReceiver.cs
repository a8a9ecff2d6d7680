using System;
using Simulation.Hardware.Weapons;

// Hands the cube counts of a target on to whoever listens for them.
internal sealed class CubeCountReceiver
{
	private Action<TargetType, int, CubeCounter.CubeCountContext> _onCountsReceived = delegate { };

	public void AddCountsListener(Action<TargetType, int, CubeCounter.CubeCountContext> listener)
	{
		_onCountsReceived += listener;
	}

	public void ReceiveCubeCounts(TargetType targetType, int id, CubeCounter.CubeCountContext context)
	{
		_onCountsReceived(targetType, id, context);
	}
}
