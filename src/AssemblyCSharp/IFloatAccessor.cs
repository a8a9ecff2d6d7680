/*
 * Contract with a paired getter and setter for one float value.
 */
using Loot;
using Simulation;
using Services.Web.SnapNet;
using Svelto.ECS.Legacy;
using IOverclockerTurboInput = Loot.IOverclockerTurboInput;

internal interface IFloatAccessor
{
    float GetFloat();
	
	void SetFloat(float value);
}
