// Where a cube joins a neighbour: the offset of the neighbouring cell from the cube's own cell.
internal struct ConnectionPoint
{
	public Int3 offset;
}
