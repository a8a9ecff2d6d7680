/*
 * Contract that accepts a single boolean flag.
 */
using Simulation;
using Svelto.ES.Legacy;
using UnityEngine;

internal interface IFlagSetter
{
    void SetFlag(bool flag);
}
