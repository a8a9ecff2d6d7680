/*
 * Packs two position and rotation pairs plus sequence, duration, weight and opacity into a binary
 * record and reads it back in the same fixed order. Each vector and quaternion goes through
 * BinarySerializer compression and is stored as three packed values that Deserialize reads as
 * 16-bit integers. Serialize and Deserialize must stay in step: any change to the order or width
 * of one field shifts every later field.
 */
using System.IO;
using UnityEngine;

internal sealed class SyncSnapshot : SerializableData
{
	public int   Sequence;
	public float Duration;
	public float Weight;
	public float Opacity;
	/// <summary>
	/// Both arrays hold exactly two entries; only indexes 0 and 1 are written and read.
	/// </summary>
	public Vector3[] Positions     = new Vector3[2];
	public Quaternion[] Rotations  = new Quaternion[2];

	public SyncSnapshot(byte[] bytes) : base(bytes) { }

	public override byte[] Serialize()
	{
		using (MemoryStream stream = new MemoryStream())
		using (BinaryWriter writer = new BinaryWriter(stream))
		{
			// The write order is position 0, rotation 0, position 1, rotation 1; Deserialize reads
			// in that exact order.
			var p1 = BinarySerializer.CompressVector(Positions[0], BinarySerializer.PackingMode.Position);
			writer.Write(p1.Packed0);
			writer.Write(p1.Packed1);
			writer.Write(p1.Packed2);

			var rotA1 = BinarySerializer.CompressQuaternion(Rotations[0], BinarySerializer.PackingMode.Rotation);
			writer.Write(rotA1.Packed0);
			writer.Write(rotA1.Packed1);
			writer.Write(rotA1.Packed2);

			var p2 = BinarySerializer.CompressVector(Positions[1], BinarySerializer.PackingMode.Position);
			writer.Write(p2.Packed0);
			writer.Write(p2.Packed1);
			writer.Write(p2.Packed2);

			var rotA2 = BinarySerializer.CompressQuaternion(Rotations[1], BinarySerializer.PackingMode.Rotation);
			writer.Write(rotA2.Packed0);
			writer.Write(rotA2.Packed1);
			writer.Write(rotA2.Packed2);

			writer.Write(Sequence);
			writer.Write(Duration);
			writer.Write(Weight);
			// Opacity is stored in one byte and is expected in 0..1. For example 0.5 gives 127.5,
			// the cast truncates it to 127, and reading back yields 127 / 255, about 0.498.
			writer.Write((byte)(Opacity * 255.0f));
			return stream.ToArray();
		}
	}

	public override void Deserialize(byte[] bytes)
	{
		using (MemoryStream stream = new MemoryStream(bytes))
		using (BinaryReader reader = new BinaryReader(stream))
		{
			BinarySerializer.PackedVector p = new BinarySerializer.PackedVector();
			// Each component is read as Int16, so the packed values must have been written as
			// 16-bit values.
			p.Packed0 = reader.ReadInt16();
			p.Packed1 = reader.ReadInt16();
			p.Packed2 = reader.ReadInt16();
			Positions[0] = BinarySerializer.DecompressVector(p, BinarySerializer.PackingMode.Position);

			BinarySerializer.PackedQuaternion q1 = new BinarySerializer.PackedQuaternion();
			q1.Packed0 = reader.ReadInt16();
			q1.Packed1 = reader.ReadInt16();
			q1.Packed2 = reader.ReadInt16();
			Rotations[0] = BinarySerializer.DecompressQuaternion(q1, BinarySerializer.PackingMode.Rotation);

			p      = new BinarySerializer.PackedVector();
			p.Packed0 = reader.ReadInt16();
			p.Packed1 = reader.ReadInt16();
			p.Packed2 = reader.ReadInt16();
			Positions[1] = BinarySerializer.DecompressVector(p, BinarySerializer.PackingMode.Position);

			q1 = new BinarySerializer.PackedQuaternion();
			q1.Packed0 = reader.ReadInt16();
			q1.Packed1 = reader.ReadInt16();
			q1.Packed2 = reader.ReadInt16();
			Rotations[1] = BinarySerializer.DecompressQuaternion(q1, BinarySerializer.PackingMode.Rotation);

			// The scalar fields follow the twelve packed values, matching the tail of Serialize.
			Sequence = reader.ReadInt32();
			Duration = reader.ReadSingle();
			Weight   = reader.ReadSingle();
			Opacity  = (float)reader.ReadByte() / 255.0f;
		}
	}
}
