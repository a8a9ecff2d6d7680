/*
 * Holds a line's two transforms and positions; Size is the vector from FromPosition to ToPosition.
 */
using UnityEngine;

internal sealed class LineEndpoints
{
    public Transform From;
    public Transform To;
    public Vector3 FromPosition;
    public Vector3 ToPosition;
    public Vector3 Size { get { return ToPosition - FromPosition; } }
}
