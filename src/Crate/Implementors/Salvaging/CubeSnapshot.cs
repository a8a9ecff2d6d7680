/*
 * Converts one cube's placement record (kind, slot, label, quantity, and packed position, rotation
 * and scale) to and from a compact byte array. Serialize and Deserialize must walk the fields in
 * the same order with the same packing modes. Changing either one alone shifts every later read.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

sealed class CubeSnapshot : SerializableData
{
    public int Kind;
    public int Slot;
    public Vector3 Position;
    public Quaternion Rotation;
    public string Label;
    public int Quantity;
    public Vector3 Scale;

    public CubeSnapshot(byte[] data) : base(data)
    {
    }

    public CubeSnapshot(int kind, int slot, Vector3 position, Quaternion rotation, string label, int quantity, Vector3 scale)
    {
        Kind = kind;
        Slot = slot;
        Label = label;
        Quantity = quantity;
        Position = position;
        Rotation = rotation;
        Scale = scale;
    }

    /// <summary>
    /// Layout: one byte kind, one byte slot, four-byte label length, the ASCII label bytes,
    /// four-byte quantity, then nine two-byte packed values for position, rotation and scale in
    /// that order. The total is 28 bytes plus the label length, so a label of "Box" gives 31 bytes.
    /// </summary>
    public override byte[] Serialize()
    {
        using (var stream = new MemoryStream())
        {
            // The byte cast keeps only the low 8 bits, so Kind and Slot round-trip only within 0
            // to 255; a Kind of 300 would come back as 44.
            stream.WriteByte((byte)Kind);
            stream.WriteByte((byte)Slot);

            var encoding = new ASCIIEncoding();
            // Label must not be null, because Encoding.GetBytes throws on a null string.
            // ASCIIEncoding writes any non-ASCII character as '?', so such labels do not come back
            // unchanged.
            byte[] labelBytes = encoding.GetBytes(Label);
            stream.Write(BitConverter.GetBytes(labelBytes.Length), 0, 4);
            stream.Write(labelBytes, 0, labelBytes.Length);
            stream.Write(BitConverter.GetBytes(Quantity), 0, 4);

            BinarySerializer.PackedVector packedPosition = BinarySerializer.CompressVector(Position, BinarySerializer.PackingMode.FullRange);
            // Position and scale use FullRange packing and rotation uses Normalized packing. Each
            // becomes three 16-bit values, and Deserialize must decompress with the same modes.
            BinarySerializer.PackedQuaternion packedRotation = BinarySerializer.CompressQuaternion(Rotation, BinarySerializer.PackingMode.Normalized);

            stream.Write(BitConverter.GetBytes(packedPosition.Packed0), 0, 2);
            stream.Write(BitConverter.GetBytes(packedPosition.Packed1), 0, 2);
            stream.Write(BitConverter.GetBytes(packedPosition.Packed2), 0, 2);
            stream.Write(BitConverter.GetBytes(packedRotation.Packed0), 0, 2);
            stream.Write(BitConverter.GetBytes(packedRotation.Packed1), 0, 2);
            stream.Write(BitConverter.GetBytes(packedRotation.Packed2), 0, 2);

            BinarySerializer.PackedVector packedScale = BinarySerializer.CompressVector(Scale, BinarySerializer.PackingMode.FullRange);
            stream.Write(BitConverter.GetBytes(packedScale.Packed0), 0, 2);
            stream.Write(BitConverter.GetBytes(packedScale.Packed1), 0, 2);
            stream.Write(BitConverter.GetBytes(packedScale.Packed2), 0, 2);

            return stream.ToArray();
        }
    }

    /// <summary>
    /// Reads the fields back in exactly the order Serialize wrote them. If the array ends early,
    /// ReadByte, ReadInt32 or ReadInt16 throw EndOfStreamException.
    /// </summary>
    public override void Deserialize(byte[] data)
    {
        using (var stream = new MemoryStream(data))
        using (var reader = new BinaryReader(stream))
        {
            Kind = reader.ReadByte();
            Slot = reader.ReadByte();

            // The four-byte length prefix tells the reader how many label bytes to consume before
            // Quantity starts.
            int labelLength = reader.ReadInt32();
            var encoding = new ASCIIEncoding();
            Label = encoding.GetString(reader.ReadBytes(labelLength));
            Quantity = reader.ReadInt32();

            var packedPosition = new BinarySerializer.PackedVector();
            var packedRotation = new BinarySerializer.PackedQuaternion();
            packedPosition.Packed0 = reader.ReadInt16();
            packedPosition.Packed1 = reader.ReadInt16();
            packedPosition.Packed2 = reader.ReadInt16();
            packedRotation.Packed0 = reader.ReadInt16();
            packedRotation.Packed1 = reader.ReadInt16();
            packedRotation.Packed2 = reader.ReadInt16();
            Position = BinarySerializer.DecompressVector(packedPosition, BinarySerializer.PackingMode.FullRange);
            Rotation = BinarySerializer.DecompressQuaternion(packedRotation, BinarySerializer.PackingMode.Normalized);

            var packedScale = new BinarySerializer.PackedVector();
            packedScale.Packed0 = reader.ReadInt16();
            packedScale.Packed1 = reader.ReadInt16();
            packedScale.Packed2 = reader.ReadInt16();
            Scale = BinarySerializer.DecompressVector(packedScale, BinarySerializer.PackingMode.FullRange);
        }
    }
}
