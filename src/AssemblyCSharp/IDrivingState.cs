/*
 * Contract reporting throttle, braking and reversing, where reversing is the only value that can
 * be set.
 */
using Services.Web.SnapNet;
using Svelto.ECS.Legacy;
using Simulation.Healing;

internal interface IDrivingState
{
    float GetThrottle();

    bool IsBraking();

    bool IsReversing();

	void SetReversing(bool reversing);
}
