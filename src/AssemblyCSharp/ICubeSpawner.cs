/*
 * Contract that spawns a cube of a given type at a position and rotation, for a target type, and
 * returns its GameObject.
 */
using Simulation.Hardware.Weapons;
using UnityEngine;

internal interface ICubeSpawner
{
    GameObject SpawnCube(CubeTypeID cubeTypeId, Vector3 position, Quaternion rotation, TargetType targetType);
}
