/*
 * Mutable per-slot target, aim and timer state; GetProgress divides Elapsed by Duration, so 0.5 of
 * 2 gives 0.25.
 */
using UnityEngine;

internal class TimedState
{
    public bool HasTarget;
    public bool IsActive;
    public bool IsLocked;
    public bool IsFiring;
    public int Slot;
    public Vector3 Position;
    public Vector3 Direction;
    public float Elapsed;
    public float Duration = 1f;

    public float GetProgress()
    {
        return Elapsed / Duration;
    }
}
