/*
 * Holds one placement record and packs it into a compact byte array. The record has a position, a
 * normal, a group id, a level and a tint. Serialize writes the six vector components as compressed
 * floats, then GroupId and Level as single bytes, then the three tint bytes. Deserialize reads the
 * fields back in the same order. Both directions use the same order and packing mode.
 */
using System.IO;
using UnityEngine;
using Utility;

sealed class PlacementData : SerializableData
{
    public Vector3 Position;
    public Vector3 Normal;
    public int      GroupId;
    public int      Level;
    public Byte3    Tint;

    public PlacementData() { }

    /// <summary>
    /// Lets callers build the record from a byte array; the handling of those bytes belongs to the
    /// base class.
    /// </summary>
    public PlacementData(byte[] bytes):base(bytes) { }

    /// <summary>
    /// Overwrites all five fields at once so one instance can be reused between serializations.
    /// </summary>
    public void Set
    (
        Vector3 position, 
        Vector3 normal, 
        int groupId, 
        int level, 
        Byte3 tint  
    )
    {                      
        Position     = position;
        Normal       = normal;
        GroupId      = groupId;
        Level        = level;
        Tint         = tint;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream m = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(m))
            {
                // All six floats use PackingMode.TwoDecimals. Deserialize must use the same mode,
                // or the values it decodes will be wrong.
                writer.Write(BinarySerializer.CompressFloat(Position.x, BinarySerializer.PackingMode.TwoDecimals));
                writer.Write(BinarySerializer.CompressFloat(Position.y, BinarySerializer.PackingMode.TwoDecimals));
                writer.Write(BinarySerializer.CompressFloat(Position.z, BinarySerializer.PackingMode.TwoDecimals));

                writer.Write(BinarySerializer.CompressFloat(Normal.x, BinarySerializer.PackingMode.TwoDecimals));
                writer.Write(BinarySerializer.CompressFloat(Normal.y, BinarySerializer.PackingMode.TwoDecimals));
                writer.Write(BinarySerializer.CompressFloat(Normal.z, BinarySerializer.PackingMode.TwoDecimals));

                // Only the low byte is kept, so values must be in 0 to 255. For example, a GroupId
                // of 300 is written as 44 and reads back as 44.
                writer.Write((byte)GroupId);
                writer.Write((byte)Level);

                writer.Write(Tint.x);
                writer.Write(Tint.y);
                writer.Write(Tint.z);

                // Called while the writer is still open, since the BinaryWriter and MemoryStream
                // are disposed only when the using blocks exit.
                return m.ToArray();
            }
        }
    }

    public override void Deserialize(byte[] bytes)
    {
        using (MemoryStream m = new MemoryStream(bytes))
        {
            using (BinaryReader reader = new BinaryReader(m))
            {
                // Each component is read as a 16-bit value, matching the width Serialize writes.
                // Reading a different width would shift every later field.
                Position.x = BinarySerializer.DecompressFloat(reader.ReadInt16(), BinarySerializer.PackingMode.TwoDecimals);
                Position.y = BinarySerializer.DecompressFloat(reader.ReadInt16(), BinarySerializer.PackingMode.TwoDecimals);
                Position.z = BinarySerializer.DecompressFloat(reader.ReadInt16(), BinarySerializer.PackingMode.TwoDecimals);

                Normal.x = BinarySerializer.DecompressFloat(reader.ReadInt16(), BinarySerializer.PackingMode.TwoDecimals);
                Normal.y = BinarySerializer.DecompressFloat(reader.ReadInt16(), BinarySerializer.PackingMode.TwoDecimals);
                Normal.z = BinarySerializer.DecompressFloat(reader.ReadInt16(), BinarySerializer.PackingMode.TwoDecimals);

                // The unsigned byte read back always gives 0 to 255, never a negative id or level.
                GroupId     = reader.ReadByte();
                Level       = reader.ReadByte();

                Tint.x = reader.ReadByte();
                Tint.y = reader.ReadByte();
                Tint.z = reader.ReadByte();
            }
        }
    }
}
