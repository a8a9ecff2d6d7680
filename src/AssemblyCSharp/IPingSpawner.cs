/*
 * Component contract that returns the ping prefab for a PingType and the parent GameObject for
 * pings.
 */
using Svelto.ES.Legacy;
using UnityEngine;

internal interface IPingSpawner : IComponent
{
    GameObject GetPingPrefabOfType(Simulation.PingType pingType);

    GameObject GetPingParent();
}
