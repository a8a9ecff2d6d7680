/*
 * Contract for looking up per-cube-type data, cost, value, rarity and level by CubeTypeID. It also
 * reports a loaded flag and accepts load listeners.
 */
using System;
using Simulation.Loot;
using Svelto.ECS.Legacy;

internal interface ICubeCatalog
{
    CubePropertiesData GetCubeInfo(CubeTypeID cubeTypeId);

    long GetCubeCost(CubeTypeID cubeTypeId);
    
	long GetCubeValue(CubeTypeID cubeTypeId);

    Loot.CubeRarity GetCubeRarity(CubeTypeID cubeTypeId);

    int GetCubeLevel(CubeTypeID cubeTypeId);

    bool IsLoaded();

    /// <summary>
    /// Registers a callback that takes no arguments, declared alongside the IsLoaded query.
    /// </summary>
    void AddLoadedListener(Action listener);
}
