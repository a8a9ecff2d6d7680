/*
 * Contract exposing read-only rotor data as a CubeFaceInfo value.
 */
using UnityEngine;
using Svelto.ECS.Legacy;
using Simulation;
using Simulation.Hardware.Interpreter;
using Simulation.Hardware.Movement;
using Simulation.Hardware.Movement.Rotors;

internal interface IRotorSource
{
    CubeFaceInfo rotorData { get; }

}
