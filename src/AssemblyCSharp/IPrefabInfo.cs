/*
 * Contract that returns a prefab, an icon prefab, a name and a description.
 */
using Simulation;
using UnityEngine;
internal interface IPrefabInfo
{
    GameObject GetPrefab();

    GameObject GetIconPrefab();

    string GetName();

    string GetDescription();
}
