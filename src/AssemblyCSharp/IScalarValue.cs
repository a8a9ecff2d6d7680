/*
 * Contract with a setter and a getter for a single float scalar.
 */
using Simulation.Hardware.Weapons;
using Svelto.ES.Legacy;
using UnityEngine;

internal interface IScalarValue
{
    void SetScalar(float value);

    float GetScalar();
}
