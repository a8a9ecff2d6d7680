/*
 * Plain value record of one block: its cube type id, its Byte3 cell, a damage count and an active
 * flag. In a default instance the numbers are zero and BlockActive is false.
 */
using UnityEngine;

internal struct BlockData
{
    public int CubeTypeId;

    public Byte3 Cell;

    public int Damage;

    public bool BlockActive;
}
