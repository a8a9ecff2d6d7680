/*
 * Contract that reads and sets one enabled flag.
 */
using Simulation.Hardware.Weapons;

internal interface IToggleable
{
    bool IsEnabled();
    
    void SetEnabled(bool enabled);
}
