using UnityEngine;

// A build-grid position; arithmetic wraps modulo 256, so adding a Byte3 made from a negative offset moves backwards.
internal struct Byte3
{
	public byte x;
	public byte y;
	public byte z;

	public Byte3(byte x, byte y, byte z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public Byte3(Vector3 v)
	{
		x = unchecked((byte)Mathf.RoundToInt(v.x));
		y = unchecked((byte)Mathf.RoundToInt(v.y));
		z = unchecked((byte)Mathf.RoundToInt(v.z));
	}

	public static Byte3 operator +(Byte3 a, Byte3 b)
	{
		return new Byte3(unchecked((byte)(a.x + b.x)), unchecked((byte)(a.y + b.y)), unchecked((byte)(a.z + b.z)));
	}

	public static Byte3 operator +(Byte3 a, Int3 b)
	{
		return new Byte3(unchecked((byte)(a.x + b.x)), unchecked((byte)(a.y + b.y)), unchecked((byte)(a.z + b.z)));
	}

	public static explicit operator Int3(Byte3 b)
	{
		return new Int3(b.x, b.y, b.z);
	}
}
