/*
 * Contract exposing two read-only float scales, one for stopping damping and one for slowing
 * damping.
 */
using Simulation.Hardware.Movement;

internal interface IDampingScales
{
    float stoppingDampingScale { get; }
    
    float slowingDampingScale { get; }
}
