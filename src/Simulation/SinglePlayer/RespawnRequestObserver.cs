using System;

namespace Simulation.SinglePlayer
{
	// Tells the single-player simulation that the player asks where to respawn.
	internal sealed class RespawnRequestObserver
	{
		private Action _actions = delegate { };

		public void AddAction(Action action)
		{
			_actions += action;
		}

		public void RemoveAction(Action action)
		{
			_actions -= action;
		}

		public void Dispatch()
		{
			_actions();
		}
	}
}
