using UnityEngine;

internal static class TransformUtility
{
	// Whether the transform is the given ancestor or lies under it.
	public static bool Contains(Transform ancestor, Transform transform)
	{
		// Walks up through the parents. A null transform answers false.
		for (; transform != null; transform = transform.parent)
			if (transform == ancestor)
				return true;
		return false;
	}
}
