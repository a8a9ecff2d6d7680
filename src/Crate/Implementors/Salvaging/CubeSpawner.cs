/*
 * Gets the cube type's data from the injected repository and has the injected factory build that
 * type's prefab. It then moves the new object to the given position and rotation and returns it.
 */
using Simulation.Hardware.Weapons;
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

// Builds a cube of a type from its prefab, where asked.
internal sealed class CubeSpawner : ICubeSpawner
{
	[Inject]
	internal ICubeTypeRepository CubeTypes { private get; set; }

	[Inject]
	internal IGameObjectFactory GameObjectFactory { private get; set; }

	public GameObject SpawnCube(CubeTypeID cubeTypeId, Vector3 position, Quaternion rotation, TargetType targetType)
	{
		GameObject cube = GameObjectFactory.Build(CubeTypes.GetCubeTypeData(cubeTypeId).prefab);
		cube.transform.position = position;
		cube.transform.rotation = rotation;
		return cube;
	}
}
