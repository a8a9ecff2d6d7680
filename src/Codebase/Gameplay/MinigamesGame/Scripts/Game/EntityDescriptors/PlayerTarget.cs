using UnityEngine;

// On the local player's machine: the player, its team and the machine's rigidbody.
internal sealed class PlayerTarget : MonoBehaviour
{
	public int playerId;

	public int teamId;

	public Rigidbody rigidBody
	{
		get { return GetComponent<Rigidbody>(); }
	}
}
