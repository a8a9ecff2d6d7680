/*
 * Plain data record pairing a CubeFace with three flags and four positions, each position starting
 * at Vector3.zero.
 */
using UnityEngine;

internal sealed class CubeFaceInfo
{
    public bool firstFlag;

    public bool secondFlag;

    public CubeFace face;

    public bool thirdFlag;

    public Vector3 firstPosition = Vector3.zero;

    public Vector3 secondPosition = Vector3.zero;

    public Vector3 thirdPosition = Vector3.zero;

    public Vector3 fourthPosition = Vector3.zero;
}
