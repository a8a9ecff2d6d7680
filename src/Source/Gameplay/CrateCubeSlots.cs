using System;
using UnityEngine;

// The cube GameObjects a crate screen shows, one a slot.
internal class CrateCubeSlots
{
	/// <summary>
	/// Eight slots. A slot outside 0..7 throws IndexOutOfRangeException on both get and set.
	/// </summary>
	private readonly GameObject[] _cubes = new GameObject[8];

	public GameObject GetInstantiatedCube(int slot)
	{
		return _cubes[slot];
	}

	public void SetInstantiatedCube(int slot, GameObject cube)
	{
		_cubes[slot] = cube;
	}

	public void Clear()
	{
		Array.Clear(_cubes, 0, _cubes.Length);
	}
}
