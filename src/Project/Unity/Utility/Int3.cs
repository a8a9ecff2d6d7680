/*
 * A signed integer grid offset with component-wise addition, value equality and unit direction
 * constants.
 */
using UnityEngine;

internal struct Int3
{
	public int x;
	public int y;
	public int z;

	/// <summary>
	/// Unit steps along each axis: up is +y, forward is +z and right is +x.
	/// </summary>
	public static readonly Int3 up = new Int3(0, 1, 0);
	public static readonly Int3 down = new Int3(0, -1, 0);
	public static readonly Int3 forward = new Int3(0, 0, 1);
	public static readonly Int3 back = new Int3(0, 0, -1);
	public static readonly Int3 right = new Int3(1, 0, 0);
	public static readonly Int3 left = new Int3(-1, 0, 0);

	public Int3(int x, int y, int z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public Vector3 ToVector3()
	{
		return new Vector3(x, y, z);
	}

	public static Int3 operator +(Int3 a, Int3 b)
	{
		return new Int3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public static bool operator ==(Int3 a, Int3 b)
	{
		return a.x == b.x && a.y == b.y && a.z == b.z;
	}

	public static bool operator !=(Int3 a, Int3 b)
	{
		return !(a == b);
	}

	public override bool Equals(object obj)
	{
		return obj is Int3 other && this == other;
	}

	public override int GetHashCode()
	{
		// Equal values give equal hashes, as Equals requires. The products may overflow and wrap
		// in the default unchecked context, which does not harm hashing.
		return (x * 73856093) ^ (y * 19349663) ^ (z * 83492791);
	}
}
