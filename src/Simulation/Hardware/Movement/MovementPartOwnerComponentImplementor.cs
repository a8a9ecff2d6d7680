using UnityEngine;

namespace Simulation.Hardware.Movement
{
	// On a movement cube (wheel, leg, thruster...): the machine it moves, and whether this client drives it.
	internal sealed class MovementPartOwnerComponentImplementor : MonoBehaviour, IOwnerIdComponent
	{
		public int machineId;
		public bool isLocalPlayer;
		public bool isMainPlayer;

		/// <summary>
		/// Movement parts carry no player or team id. Ownership is by machine only.
		/// </summary>
		public void SetOwner(int machineId, bool isLocalPlayer, bool isMainPlayer)
		{
			this.machineId = machineId;
			this.isLocalPlayer = isLocalPlayer;
			this.isMainPlayer = isMainPlayer;
		}

		/// <summary>
		/// Returns the machine id, unlike the module and weapon parts, whose owner id is the player
		/// id.
		/// </summary>
		public int GetOwnerId()
		{
			return machineId;
		}
	}
}
