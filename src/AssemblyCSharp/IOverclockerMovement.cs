using Loot;
using Simulation;
using Services.Web.SnapNet;
using Svelto.ECS.Legacy;
using IOverclockerTurboInput = Loot.IOverclockerTurboInput;

internal interface IFloatAccessor
{
    float __nede8492c6398bcf096ff73be();
	
	void SetFloat(float value);
}
