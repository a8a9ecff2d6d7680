internal sealed class CubeTypeData
{
	public bool active;

	public PersistentCubeData cubeData;
}
