/*
 * Contract exposing a CameraShake object, its intensity and duration, and whether shaking is under
 * way.
 */
using UnityEngine;

internal interface ICameraShakeSource
{
    CameraShake GetCameraShake();

    float GetShakeIntensity();

    float GetShakeDuration();

    bool IsShaking();
}
