/*
 * Value record of integer X and Y shifts and float X and Y shift scales.
 */
using UnityEngine;

internal struct ShiftState
{
    public int ShiftX;

    public int ShiftY;

    public float ShiftScaleX;

    public float ShiftScaleY;
}
