// A cube placed on a machine's build grid: its grid position and the data of its cube type.
internal sealed class ChunkDamageEntry
{
	/// <summary>
	/// Public and mutable, unlike the cube data, which is fixed at construction.
	/// </summary>
	public Byte3 gridPosition;

	private readonly PersistentCubeData _cubeData;

	public ChunkDamageEntry(Byte3 position, PersistentCubeData cubeData)
	{
		gridPosition = position;
		_cubeData = cubeData;
	}

	public PersistentCubeData GetCubeInfo()
	{
		return _cubeData;
	}
}
