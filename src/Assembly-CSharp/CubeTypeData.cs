using UnityEngine;

internal sealed class CubeTypeData
{
	public bool active;

	public PersistentCubeData cubeData;

	public GameObject prefab;

	public string nameStrKey;

	public string spriteName;

	public CubeTypeData()
	{
	}

	// A cube type made from another one (a clone): the same prefab and name, with cube data of its own.
	public CubeTypeData(CubeTypeData original)
	{
		active = original.active;
		prefab = original.prefab;
		nameStrKey = original.nameStrKey;
		cubeData = new PersistentCubeData();
	}
}
