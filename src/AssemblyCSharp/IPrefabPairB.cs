/*
 * Declares the same two prefab getters as IPrefabPairA, as a separate type.
 */
using Services.Simulation;
using Svelto.ES.Legacy;
using UnityEngine;

internal interface IPrefabPairB
{
    GameObject GetPrefab();

    GameObject GetIconPrefab();
}
