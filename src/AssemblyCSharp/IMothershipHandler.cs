/*
 * Contract for mothership handling: position listeners that take three Vector3 values, and
 * interactive and input-blocked state. It also returns a camera mode typed as ScreenResult and
 * sets a MothershipPropActivator.
 */
using System;
using Mothership.StateMachine;
using Svelto.ES.Legacy;
using UnityEngine;

internal interface IMothershipHandler
{
    /// <summary>
    /// Listeners receive three Vector3 arguments on each call, in an order the contract does not
    /// name.
    /// </summary>
    void AddPositionListener(Action<UnityEngine.Vector3, UnityEngine.Vector3, UnityEngine.Vector3> listener);
	
	void RemovePositionListener(Action<UnityEngine.Vector3, UnityEngine.Vector3, UnityEngine.Vector3> listener);

    bool IsInteractive();

    ScreenResult GetCameraMode();

    bool IsInputBlocked();

    void SetInputBlocked(bool blocked);

    void SetPropActivator(Mothership.MothershipPropActivator propActivator);
}
