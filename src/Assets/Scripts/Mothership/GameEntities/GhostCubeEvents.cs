/*
 * Holds two multicast callbacks and invokes them directly. One takes a child cube object plus the
 * stored ghostObject, and the other takes a GhostCube. Adding and removing listeners is
 * synchronized.
 */
using System;
using System.Runtime.CompilerServices;
using Mothership;
using UnityEngine;

internal sealed class GhostCubeEvents
{
    public GameObject ghostObject;
    /// <summary>
    /// Starts as a private empty lambda, so raising with no listeners does nothing, and removing
    /// listeners can never strip that lambda away.
    /// </summary>
    Action<GameObject, GameObject> onExpandGhostCube = (GameObject a, GameObject b) => { };
    Action<GhostCube> onContractGhostCube = (GhostCube a) => { };

    /// <summary>
    /// Synchronized locks this instance while the delegate is replaced; the Raise methods take no
    /// lock.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddGameObjectListener(Action<GameObject, GameObject> listener)
    {
        onExpandGhostCube += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveGameObjectListener(Action<GameObject, GameObject> listener)
    {
        onExpandGhostCube -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddGhostCubeListener(Action<GhostCube> listener)
    {
        onContractGhostCube += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveGhostCubeListener(Action<GhostCube> listener)
    {
        onContractGhostCube -= listener;
    }

    /// <summary>
    /// ghostObject is whatever was last assigned to the public field, possibly null.
    /// </summary>
    public void RaiseGameObjectEvent(GameObject childCube)
    {
        onExpandGhostCube(childCube, ghostObject);
    }

    public void RaiseGhostCubeEvent(GhostCube ghostCube)
    {
        onContractGhostCube(ghostCube);
    }
}
