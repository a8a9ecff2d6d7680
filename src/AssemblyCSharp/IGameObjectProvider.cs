/*
 * Contract that returns a Unity GameObject on request.
 */
using Simulation;
using UnityEngine;
using Svelto.ECS.Legacy;

internal interface IGameObjectProvider
{
    GameObject GetGameObject();
}
