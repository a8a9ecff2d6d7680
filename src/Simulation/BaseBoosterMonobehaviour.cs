using UnityEngine;

namespace Simulation
{
	// A booster cube on a machine: whose it is once the machine spawns.
	internal class BaseBoosterMonobehaviour : MonoBehaviour
	{
		public int playerId;

		public void SetOwner(int playerId)
		{
			this.playerId = playerId;
		}
	}
}
