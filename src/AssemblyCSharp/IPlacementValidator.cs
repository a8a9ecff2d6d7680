/*
 * Contract that answers whether a cube type may be placed at a given position and rotation.
 */
using UnityEngine;

internal interface IPlacementValidator
{
    bool IsPlacementValid(Vector3 position, Quaternion rotation, CubeTypeID cubeTypeId);
}
