/*
 * Contract that accepts a Unity GameObject through one setter.
 */
using HutongGames.PlayMaker;
using Svelto.ECS.Legacy;
using UnityEngine;
using Svelto.ES.Legacy;

internal interface IGameObjectReceiver    {
    void SetGameObject(UnityEngine.GameObject gameObject);
}
