/*
 * Offers the same prefab, icon prefab, name and description getters plus a category string,
 * without inheriting from IPrefabInfo.
 */
using Services.Simulation;
using Svelto.ES.Legacy;
using UnityEngine;

internal interface IPrefabInfoExtended
{
    GameObject GetPrefab();

    GameObject GetIconPrefab();

    string GetName();

    string GetDescription();

    string GetCategory();
}
