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

		public Transform CubeTransform
		{
			get { return transform; }
		}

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

		public bool __n222e139b3bb237bb6ffca701() { return isLocalPlayer; }

		public bool __n02e7e96fefbd5095f311cf70() { return isMainPlayer && !isLocalPlayer; }

		public bool __n79a82aa3c7d4e94d8f76a6e8() { return isLocalPlayer || isMainPlayer; }

		public int __n7cf884d23ab5f6de68945379() { return playerId; }
	}
}
