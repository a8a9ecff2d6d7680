// The extent of a cube's shape around its own cell: the lowest and highest offsets of its connection points.
internal sealed class ShapeProvider
{
	public ShapeData adhw(ChunkDamageEntry entry)
	{
		ShapeData shape = new ShapeData();
		foreach (ConnectionPoint point in entry.GetCubeInfo().connectionPoints)
		{
			shape.zxc = new Int3(System.Math.Min(shape.zxc.x, point.offset.x), System.Math.Min(shape.zxc.y, point.offset.y), System.Math.Min(shape.zxc.z, point.offset.z));
			shape.zxd = new Int3(System.Math.Max(shape.zxd.x, point.offset.x), System.Math.Max(shape.zxd.y, point.offset.y), System.Math.Max(shape.zxd.z, point.offset.z));
		}
		return shape;
	}
}

internal struct ShapeData
{
	public Int3 zxc;

	public Int3 zxd;
}
