/*
 * Contract that returns two Vector3 values, first and second.
 */
using Simulation;
using Simulation.Hardware.Movement.Rotors;
using UnityEngine;

internal interface IVectorPair
{
	Vector3 GetFirstVector();
	
	Vector3 GetSecondVector();
}
