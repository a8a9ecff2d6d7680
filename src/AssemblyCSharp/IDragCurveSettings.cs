/*
 * Read-only drag settings: a start speed, an AnimationCurve, and that curve's span, force and
 * slope.
 */
using UnityEngine;

internal interface IDragCurveSettings
{
    float dragStartSpeed { get; }

    AnimationCurve dragCurve { get; }

    float dragCurveSpan { get; }

    float dragCurveForce { get; }
    
    float dragCurveSlope { get; }
}
