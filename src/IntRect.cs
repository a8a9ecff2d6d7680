/*
 * Holds a cloneable integer rectangle whose constructor takes left, right, top, bottom in that
 * order.
 */
using System;

internal sealed class IntRect : ICloneable
{
	public int Left;

	public int Top;

	public int Right;

	public int Bottom;

	public IntRect(int left, int right, int top, int bottom)
	{
		Left = left;
		Top = top;
		Bottom = bottom;
		Right = right;
	}

	public object Clone()
	{
		// Arguments follow the constructor's left, right, top, bottom order.
		return new IntRect(Left, Right, Top, Bottom);
	}
}
