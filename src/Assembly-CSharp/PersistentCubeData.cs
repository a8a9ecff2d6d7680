using System.Collections.Generic;

internal sealed class PersistentCubeData
{
	public CubeTypeID cubeType;

	public CubeCategory category;

	public List<ConnectionPoint> connectionPoints = new List<ConnectionPoint>();
}
