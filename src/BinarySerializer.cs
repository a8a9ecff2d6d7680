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
		public short Packed0;
		public short Packed1;
		public short Packed2;
	}

	public struct PackedQuaternion
	{
		public short Packed0;
		public short Packed1;
		public short Packed2;
	}

	/// <summary>
	/// Steps per unit. Normalized and Rotation step by 1/32767 across [-1, 1]. Scale keeps
	/// thousandths, up to about ±32.767, and the rest keep hundredths, up to about ±327.67.
	/// </summary>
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

	public static short CompressFloat(float value, PackingMode mode)
	{
		if (mode == PackingMode.FullRange)
			return BitConverter.HalfToInt16Bits((Half)value);
		// Out-of-range values clamp instead of wrapping: 400 in Position packs to 32767 and reads
		// back as 327.67. For example, 1.234 in TwoDecimals packs to 123 and reads back as 1.23.
		return (short)Math.Clamp(Math.Round(value * Scale(mode)), short.MinValue, short.MaxValue);
	}

	public static float DecompressFloat(short value, PackingMode mode)
	{
		if (mode == PackingMode.FullRange)
			return (float)BitConverter.Int16BitsToHalf(value);
		return value / Scale(mode);
	}

	public static PackedVector CompressVector(Vector3 v, PackingMode mode)
	{
		return new PackedVector { Packed0 = CompressFloat(v.x, mode), Packed1 = CompressFloat(v.y, mode), Packed2 = CompressFloat(v.z, mode) };
	}

	public static Vector3 DecompressVector(PackedVector p, PackingMode mode)
	{
		return new Vector3(DecompressFloat(p.Packed0, mode), DecompressFloat(p.Packed1, mode), DecompressFloat(p.Packed2, mode));
	}

	// Only x, y and z travel: the rotation is sent with w >= 0 (q and -q are the same rotation) and w is rebuilt.
	public static PackedQuaternion CompressQuaternion(Quaternion q, PackingMode mode)
	{
		float sign = q.w < 0f ? -1f : 1f;
		return new PackedQuaternion { Packed0 = CompressFloat(q.x * sign, mode), Packed1 = CompressFloat(q.y * sign, mode), Packed2 = CompressFloat(q.z * sign, mode) };
	}

	public static Quaternion DecompressQuaternion(PackedQuaternion p, PackingMode mode)
	{
		float x = DecompressFloat(p.Packed0, mode), y = DecompressFloat(p.Packed1, mode), z = DecompressFloat(p.Packed2, mode);
		// The Max stops rounding from pushing x²+y²+z² just past 1, where Sqrt would return NaN.
		return new Quaternion(x, y, z, (float)Math.Sqrt(Math.Max(0f, 1f - x * x - y * y - z * z)));
	}
}
