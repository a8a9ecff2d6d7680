using UnityEngine;

namespace Simulation.Hardware.Weapons
{
	// A weapon cube on a machine: the item it is, and whose it is and where on the machine once the machine spawns.
	internal class BaseWeaponMonoBehaviour : MonoBehaviour, AmmoPart, AnimationPart, HealthComponent
	{
		public int playerId;
		public int teamId;
		public int machineId;
		public bool isLocalPlayer;
		public bool isAlly;
		public bool isMainPlayer;
		public Byte3 gridPosition;

		public ItemDescriptor itemDescriptor { get; set; }

		/// <summary>
		/// The cube's transform is this component's own transform.
		/// </summary>
		public Transform CubeTransform
		{
			get { return transform; }
		}

		/// <summary>
		/// Sets all six owner fields together. Until this runs they hold 0 and false, so the weapon
		/// counts as neither local nor main.
		/// </summary>
		public void SetOwner(int playerId, int teamId, int machineId, bool isLocalPlayer, bool isAlly, bool isMainPlayer)
		{
			this.playerId = playerId;
			this.teamId = teamId;
			this.machineId = machineId;
			this.isLocalPlayer = isLocalPlayer;
			this.isAlly = isAlly;
			this.isMainPlayer = isMainPlayer;
		}

		public void SetGridPos(Byte3 position)
		{
			gridPosition = position;
		}

		public bool IsLocalPlayer() { return isLocalPlayer; }

		public bool IsRemoteMainPlayer() { return isMainPlayer && !isLocalPlayer; }

		public bool IsLocalOrMainPlayer() { return isLocalPlayer || isMainPlayer; }

		/// <summary>
		/// The owner id is the player id, not the machine id.
		/// </summary>
		public int GetOwnerId() { return playerId; }
	}
}
