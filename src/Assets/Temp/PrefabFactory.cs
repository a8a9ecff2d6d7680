using System.Collections.Generic;
using UnityEngine;

// The objects built into the world, by cube id and grid position.
internal sealed class PrefabFactory
{
	internal readonly Dictionary<(int, Byte3), GameObject> built = new Dictionary<(int, Byte3), GameObject>();

	public GameObject aacu(Byte3 position, int id)
	{
		GameObject gameObject;
		return built.TryGetValue((id, position), out gameObject) ? gameObject : null;
	}
}
