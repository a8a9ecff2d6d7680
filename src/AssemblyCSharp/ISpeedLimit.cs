/*
 * Contract exposing one read-only float maximum speed.
 */
using Simulation;
using UnityEngine;

internal interface ISpeedLimit
{
    float maxSpeed { get; }
}
