/*
 * Contract that returns a prefab GameObject and an icon prefab GameObject.
 */
using Services.Simulation;
using Svelto.ES.Legacy;
using UnityEngine;

internal interface IPrefabPairA
{
    GameObject GetPrefab();

    GameObject GetIconPrefab();
}
