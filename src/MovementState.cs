/*
 * Mutable movement flags, vectors and floats, read and written directly as fields.
 */
using UnityEngine;

internal sealed class MovementState
{
	public bool IsGrounded;

	public bool IsJumping;

	public bool IsFalling;

	public bool IsSprinting;

	public bool IsCrouching;

	public bool Flag1;

	public bool Flag2;

	public bool Flag3;

	public int Counter;

	public Vector3 VectorA;

	public Vector3 VectorB;

	public float ValueA;

	public float ValueB;

	public float Value;

	public Vector3 VectorC;

	public bool Flag4;

	public Vector3 VectorD;

	public float Divisor = 1f;

	public MovementState()
	{
	}

	/// <summary>
	/// Divides Value by Divisor, which defaults to 1: Value 3 with Divisor 2 gives 1.5, and a zero
	/// Divisor gives infinity or NaN rather than an exception.
	/// </summary>
	public float GetNormalizedValue()
	{
		return Value / this.Divisor;
	}
}
