/*
 * Contract that returns a position as a Vector3 and a rotation as a Quaternion.
 */
using UnityEngine;
using Svelto.ECS.Legacy;
using Simulation.Interfaces;

internal interface IPoseProvider
{
    Vector3 GetPosition();
	
	Quaternion GetRotation();
}
