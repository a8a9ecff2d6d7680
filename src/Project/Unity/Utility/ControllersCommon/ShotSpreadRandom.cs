using UnityEngine;

/// <summary>
/// Uses Unity's shared Random state.
/// </summary>
internal static class ShotSpreadRandom
{
	// A random fraction in [0, 1].
	public static float RandomFraction()
	{
		return Random.Range(0f, 1f);
	}

	// A random angle in degrees.
	public static float RandomAngle()
	{
		return Random.Range(0f, 360f);
	}
}
