/*
 * Component and input receiver contract that sets an MMode and adds or removes listeners that
 * receive MMode values.
 */
using System;
using Mothership;
using Network.Events;
using Simulation;
using Svelto.ECS.Legacy;

internal interface IModeController : Svelto.ES.Legacy.IComponent, IInputReceiver
{
    void AddModeListener(Action<MMode> listener);
	
	void RemoveModeListener(Action<MMode> listener);

    void SetMode(MMode mode);
}
