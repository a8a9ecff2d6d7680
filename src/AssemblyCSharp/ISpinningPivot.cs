/*
 * Contract exposing one read-only Transform, the spinning pivot.
 */
using UnityEngine;

internal interface ISpinningPivot
{
    Transform spinningPivot { get; }
}
