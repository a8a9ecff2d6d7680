/*
 * Component contract with two callbacks, one for when an alignment rectifier starts and one for
 * when it ends.
 */
using Svelto.ES.Legacy;
using Simulation;
using UnityEngine;

internal interface IAlignmentRectifierListener : IComponent
{
    void AlignmentRectifierStarted();
    void AlignmentRectifierEnded();
}
