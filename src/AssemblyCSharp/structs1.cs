using UnityEngine;

internal struct BlockData
{
    public int BlockId;

    public Byte3 BlockColor;

    public int BlockIndex;

    public bool BlockActive;
}
