/*
 * A Unity component whose owner, team, machine and role flags are set by SetOwner, and whose
 * machine rigidbody and grid bounds are set by separate setters. The query methods only read these
 * fields, so they report default values until the setters have run.
 */
using UnityEngine;

namespace Simulation.Hardware
{
	// A module cube on a machine: its item, whose it is, the machine's rigidbody and extent once the machine spawns.
	internal class BaseModuleMonoBehaviour : MonoBehaviour, AmmoPart, AnimationPart
	{
		public int playerId;
		public int teamId;
		public int machineId;
		public bool isLocalPlayer;
		public bool isAlly;
		/// <summary>
		/// Set by SetOwner, and combined with isLocalPlayer in the two role checks below.
		/// </summary>
		public bool isMainPlayer;
		public Rigidbody machineRigidbody;
		public Vector3 machineFrom;
		public Vector3 machineTo;

		public ItemDescriptor itemDescriptor { get; set; }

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

		public bool IsLocalPlayer() { return isLocalPlayer; }

		/// <summary>
		/// True only when isMainPlayer is set and isLocalPlayer is not.
		/// </summary>
		public bool IsRemoteMainPlayer() { return isMainPlayer && !isLocalPlayer; }

		public bool IsLocalOrMainPlayer() { return isLocalPlayer || isMainPlayer; }

		/// <summary>
		/// Returns the player id, not the machine id.
		/// </summary>
		public int GetOwnerId() { return playerId; }
	}
}
