/*
 * Contract with read-write current power and power values, and a read-only power change rate.
 */
using Services.Simulation;
using Services.Web.SnapNet;

internal interface IPowerState
{
    float currentPower { get; set; }

    float power { get; set; }

    float powerChangeRate { get; }
}
