using UnityEngine;

// The local player's power (the resource items use up), as the HUD shows it.
internal sealed class PowerBar : MonoBehaviour
{
	public float power;

	public float __n71a8e3a691cb35092dba200a()
	{
		return power;
	}
}
