/*
 * Contract exposing one read-only RotorGraphics instance.
 */
using Simulation.Hardware.Movement.Rotors;

internal interface IRotorGraphicsHost
{
    RotorGraphics rotorGraphics { get; }
}
