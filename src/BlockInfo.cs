/// <summary>
/// Plain value record of a block's integer X, Y, Z position, its visibility flag and a Byte3 value.
/// </summary>
internal struct BlockInfo
{
	public int X;

	public int Y;

	public int Z;

	public bool IsVisible;

	public Byte3 Value;

	public BlockInfo(int x, int y, int z, bool isVisible, Byte3 value)
	{
		X = x;
		Y = y;
		Z = z;
		IsVisible = isVisible;
		Value = value;
	}
}
