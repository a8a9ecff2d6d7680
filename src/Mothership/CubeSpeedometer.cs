using UnityEngine;

// Marks a speedometer cube of a machine.
internal sealed class CubeSpeedometer : MonoBehaviour
{
}
