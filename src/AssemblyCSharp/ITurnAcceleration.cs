/*
 * Contract exposing one read-write float turn acceleration.
 */
using HutongGames.PlayMaker;
using Simulation;
using Simulation.Hardware.Movement;

internal interface ITurnAcceleration
{
    float turnAcceleration { get; set; }
}
