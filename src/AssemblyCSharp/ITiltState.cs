/*
 * Contract holding three read-write Vector3 tilts: local movement tilt, target local tilt and
 * local balance tilt.
 */
using UnityEngine;
using Simulation;
using Simulation.Hardware.Movement;
using Svelto.ECS.Legacy;

internal interface ITiltState
{
    Vector3 localMovementTilt { get; set; }

	Vector3 targetLocalTilt { get; set; }

	Vector3 localBalanceTilt { get; set; }
}
