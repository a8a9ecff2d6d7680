/*
 * Contract for a healer that initialises, reports whether it is active and where it is, and
 * exposes one Cylinder and an array of Cylinders.
 */
using Simulation.Hardware.Weapons;
using UnityEngine;

internal interface IHealer
{
    void InitHealer();

    bool IsActive();

    Vector3 GetPosition();

    Cylinder GetCylinder();

    Cylinder[] GetSpheres();
}
