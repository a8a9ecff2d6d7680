/*
 * Holds an AI's maximum power, current power and current weapon power draw as plain floats. Values
 * are stored exactly as set, with no clamping and no check that power stays at or below maxPower.
 */
using Simulation.SinglePlayer.PowerConsumption;

internal sealed class AIPowerConsumptionComponent : IAIPowerConsumptionComponent
{
    private float _maxPower;

    private float _power;

    private float _currentWeaponPowerConsumption;

    public float maxPower
    {
        get
        {
            return _maxPower;
        }
        set
        {
            _maxPower = value;
        }
    }

    public float power
    {
        get
        {
            return _power;
        }
        set
        {
            _power = value;
        }
    }

    public float currentWeaponPowerConsumption
    {
        get
        {
            return _currentWeaponPowerConsumption;
        }
        set
        {
            _currentWeaponPowerConsumption = value;
        }
    }
}
