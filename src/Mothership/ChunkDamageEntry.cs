// A cube placed on a machine's build grid: its grid position and the data of its cube type.
internal sealed class ChunkDamageEntry
{
	public Byte3 wsl;

	private readonly PersistentCubeData _cubeData;

	public ChunkDamageEntry(Byte3 position, PersistentCubeData cubeData)
	{
		wsl = position;
		_cubeData = cubeData;
	}

	public PersistentCubeData GetCubeInfo()
	{
		return _cubeData;
	}
}
