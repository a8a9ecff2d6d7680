/*
 * Contract exposing a read-only machine root GameObject.
 */
using UnityEngine;
using Svelto.ES.Legacy;
using Svelto.Context;

internal interface IMachineRootHost
{
    GameObject machineRoot { get; }
}
