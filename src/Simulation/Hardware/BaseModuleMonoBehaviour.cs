using UnityEngine;

namespace Simulation.Hardware
{
	// A module cube on a machine: whose it is, the machine's rigidbody and extent once the machine spawns.
	internal class BaseModuleMonoBehaviour : MonoBehaviour
	{
		public int playerId;
		public int teamId;
		public int machineId;
		public bool isLocalPlayer;
		public bool isAlly;
		public bool isMainPlayer;
		public Rigidbody machineRigidbody;
		public Vector3 machineFrom;
		public Vector3 machineTo;

		public void SetOwner(int playerId, int teamId, int machineId, bool isLocalPlayer, bool isAlly, bool isMainPlayer)
		{
			this.playerId = playerId;
			this.teamId = teamId;
			this.machineId = machineId;
			this.isLocalPlayer = isLocalPlayer;
			this.isAlly = isAlly;
			this.isMainPlayer = isMainPlayer;
		}

		public void SetMachineRigidBody(Rigidbody rigidbody)
		{
			machineRigidbody = rigidbody;
		}

		public void SetMachineDimensionData(Vector3 from, Vector3 to)
		{
			machineFrom = from;
			machineTo = to;
		}
	}
}
