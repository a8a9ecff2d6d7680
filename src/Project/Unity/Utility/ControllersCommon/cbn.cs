using UnityEngine;

internal static class cbn
{
	// A random fraction in [0, 1].
	public static float aaln()
	{
		return Random.Range(0f, 1f);
	}

	// A random angle in degrees.
	public static float aalo()
	{
		return Random.Range(0f, 360f);
	}
}
