using System;
using UnityEngine;

// Packs floats into 16 bits for network payloads. FullRange keeps a half-precision float; the other modes keep
// fixed-point values at the precision the mode names (Normalized and Rotation hold values in [-1, 1]).
internal static class BinarySerializer
{
	public enum PackingMode
	{
		FullRange,
		Normalized,
		TwoDecimals,
		Position,
		Rotation,
		Scale
	}

	public struct PackedVector
	{
		public short x;
		public short y;
		public short z;
		public short Packed0 { get { return x; } set { x = value; } }
		public short Packed1 { get { return y; } set { y = value; } }
		public short Packed2 { get { return z; } set { z = value; } }
	}

	public struct PackedQuaternion
	{
		public short x;
		public short y;
		public short z;
		public short Packed0 { get { return x; } set { x = value; } }
		public short Packed1 { get { return y; } set { y = value; } }
		public short Packed2 { get { return z; } set { z = value; } }
	}

	static float Scale(PackingMode mode)
	{
		switch (mode)
		{
			case PackingMode.Normalized:
			case PackingMode.Rotation:
				return short.MaxValue;
			case PackingMode.Scale:
				return 1000f;
			default:
				return 100f;
		}
	}

	public static short Pack(float value, PackingMode mode)
	{
		if (mode == PackingMode.FullRange)
			return BitConverter.HalfToInt16Bits((Half)value);
		return (short)Math.Clamp(Math.Round(value * Scale(mode)), short.MinValue, short.MaxValue);
	}

	public static float Unpack(short value, PackingMode mode)
	{
		if (mode == PackingMode.FullRange)
			return (float)BitConverter.Int16BitsToHalf(value);
		return value / Scale(mode);
	}

	public static short jkx(float value, PackingMode mode) => Pack(value, mode);

	public static float jky(short value, PackingMode mode) => Unpack(value, mode);

	public static PackedVector PackVector(Vector3 v, PackingMode mode)
	{
		return new PackedVector { x = Pack(v.x, mode), y = Pack(v.y, mode), z = Pack(v.z, mode) };
	}

	public static Vector3 UnpackVector(PackedVector p, PackingMode mode)
	{
		return new Vector3(Unpack(p.x, mode), Unpack(p.y, mode), Unpack(p.z, mode));
	}

	// Only x, y and z travel: the rotation is sent with w >= 0 (q and -q are the same rotation) and w is rebuilt.
	public static PackedQuaternion PackQuaternion(Quaternion q, PackingMode mode)
	{
		float sign = q.w < 0f ? -1f : 1f;
		return new PackedQuaternion { x = Pack(q.x * sign, mode), y = Pack(q.y * sign, mode), z = Pack(q.z * sign, mode) };
	}

	public static Quaternion UnpackQuaternion(PackedQuaternion p, PackingMode mode)
	{
		float x = Unpack(p.x, mode), y = Unpack(p.y, mode), z = Unpack(p.z, mode);
		return new Quaternion(x, y, z, (float)Math.Sqrt(Math.Max(0f, 1f - x * x - y * y - z * z)));
	}

	public static PackedVector CompressVector(Vector3 v, PackingMode mode) => PackVector(v, mode);

	public static Vector3 DecompressVector(PackedVector p, PackingMode mode) => UnpackVector(p, mode);

	public static PackedQuaternion CompressQuaternion(Quaternion q, PackingMode mode) => PackQuaternion(q, mode);

	public static Quaternion DecompressQuaternion(PackedQuaternion p, PackingMode mode) => UnpackQuaternion(p, mode);
}
