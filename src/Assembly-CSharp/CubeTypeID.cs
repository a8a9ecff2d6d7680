/// <summary>
/// Wraps a cube type's uint ID; an explicit cast builds one from a uint.
/// </summary>
internal struct CubeTypeID
{
	// No cube type.
	public const uint NULL = 0;

	public uint ID;

	public CubeTypeID(uint id)
	{
		ID = id;
	}

	public static explicit operator CubeTypeID(uint id)
	{
		return new CubeTypeID(id);
	}
}
