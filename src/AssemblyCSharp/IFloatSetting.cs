/*
 * Contract with a getter and a setter for one float setting.
 */
using Services.Web.SnapNet;
using Simulation.Hardware.Weapons;
using Svelto.ES.Legacy;

internal interface IFloatSetting
{
    float GetFloatSetting();

    void SetFloatSetting(float value);
}
