/*
 * Contract with a getter and setter pair for each of mass, center, inertia, damping and limit;
 * center is a Vector3 and the rest are floats.
 */
using UnityEngine;

internal interface IPhysicsTuning
{
    float GetMass();

    void SetMass(float mass);

    Vector3 GetCenter();

    void SetCenter(Vector3 center);

    float GetInertia();

    void SetInertia(float inertia);

    float GetDamping();

    void SetDamping(float damping);

    float GetLimit();

    void SetLimit(float limit);
}
