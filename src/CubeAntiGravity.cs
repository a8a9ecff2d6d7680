using UnityEngine;

// A helium cube: it lifts its machine, sharing the lift with the other helium cubes still on the machine.
internal sealed class CubeAntiGravity : MonoBehaviour
{
	public int numberHeliumCubes;

	// While the machine is stunned or being righted, its helium cubes do not lift.
	public void SetFunctionalsEnabled(bool value)
	{
		// Disabling the component stops Unity calling its Update and FixedUpdate methods.
		enabled = value;
	}
}
