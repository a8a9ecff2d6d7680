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

    public override byte[] Serialize()
    {
        using (var stream = new MemoryStream())
        {
            stream.WriteByte((byte)Kind);
            stream.WriteByte((byte)Slot);

            var encoding = new ASCIIEncoding();
            stream.Write(BitConverter.GetBytes(Label.Length), 0, 4);
            stream.Write(encoding.GetBytes(Label), 0, Label.Length);
            stream.Write(BitConverter.GetBytes(Quantity), 0, 4);

            BinarySerializer.PackedVector packedPosition = BinarySerializer.PackVector(Position, BinarySerializer.PackingMode.FullRange);
            BinarySerializer.PackedQuaternion packedRotation = BinarySerializer.PackQuaternion(Rotation, BinarySerializer.PackingMode.Normalized);

            stream.Write(BitConverter.GetBytes(packedPosition.x), 0, 2);
            stream.Write(BitConverter.GetBytes(packedPosition.y), 0, 2);
            stream.Write(BitConverter.GetBytes(packedPosition.z), 0, 2);
            stream.Write(BitConverter.GetBytes(packedRotation.x), 0, 2);
            stream.Write(BitConverter.GetBytes(packedRotation.y), 0, 2);
            stream.Write(BitConverter.GetBytes(packedRotation.z), 0, 2);

            BinarySerializer.PackedVector packedScale = BinarySerializer.PackVector(Scale, BinarySerializer.PackingMode.FullRange);
            stream.Write(BitConverter.GetBytes(packedScale.x), 0, 2);
            stream.Write(BitConverter.GetBytes(packedScale.y), 0, 2);
            stream.Write(BitConverter.GetBytes(packedScale.z), 0, 2);

            return stream.ToArray();
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (var stream = new MemoryStream(data))
        using (var reader = new BinaryReader(stream))
        {
            Kind = reader.ReadByte();
            Slot = reader.ReadByte();

            int labelLength = reader.ReadInt32();
            var encoding = new ASCIIEncoding();
            Label = encoding.GetString(reader.ReadBytes(labelLength));
            Quantity = reader.ReadInt32();

            var packedPosition = new BinarySerializer.PackedVector();
            var packedRotation = new BinarySerializer.PackedQuaternion();
            packedPosition.x = reader.ReadInt16();
            packedPosition.y = reader.ReadInt16();
            packedPosition.z = reader.ReadInt16();
            packedRotation.x = reader.ReadInt16();
            packedRotation.y = reader.ReadInt16();
            packedRotation.z = reader.ReadInt16();
            Position = BinarySerializer.UnpackVector(packedPosition, BinarySerializer.PackingMode.FullRange);
            Rotation = BinarySerializer.UnpackQuaternion(packedRotation, BinarySerializer.PackingMode.Normalized);

            var packedScale = new BinarySerializer.PackedVector();
            packedScale.x = reader.ReadInt16();
            packedScale.y = reader.ReadInt16();
            packedScale.z = reader.ReadInt16();
            Scale = BinarySerializer.UnpackVector(packedScale, BinarySerializer.PackingMode.FullRange);
        }
    }
}
