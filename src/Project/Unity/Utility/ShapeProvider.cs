// The extent of a cube's shape around its own cell: the lowest and highest offsets of its connection points.
internal sealed class ShapeProvider
{
	public ShapeData GetShape(ChunkDamageEntry entry)
	{
		// Min and max start at (0,0,0), so the extent always holds the cube's own cell. With no
		// connection points both stay zero.
		ShapeData shape = new ShapeData();
		foreach (ConnectionPoint point in entry.GetCubeInfo().connectionPoints)
		{
			shape.min = new Int3(System.Math.Min(shape.min.x, point.offset.x), System.Math.Min(shape.min.y, point.offset.y), System.Math.Min(shape.min.z, point.offset.z));
			shape.max = new Int3(System.Math.Max(shape.max.x, point.offset.x), System.Math.Max(shape.max.y, point.offset.y), System.Math.Max(shape.max.z, point.offset.z));
		}
		return shape;
	}
}

internal struct ShapeData
{
	public Int3 min;

	public Int3 max;
}
