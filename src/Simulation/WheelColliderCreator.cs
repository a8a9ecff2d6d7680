using UnityEngine;

namespace Simulation
{
	// On a wheel cube: makes the wheel's collider once the machine spawns.
	internal sealed class WheelColliderCreator : MonoBehaviour
	{
	}
}
