using UnityEngine;

// Tags a machine's or base's objects as the local player's enemy or ally, for what looks at their tag.
internal sealed class TagService
{
	public void TagObjects(bool isEnemy, GameObject root)
	{
		// Passing true includes inactive parts; the root itself is tagged too.
		foreach (Transform part in root.GetComponentsInChildren<Transform>(true))
			part.gameObject.tag = isEnemy ? "Enemy" : "Ally";
	}
}
