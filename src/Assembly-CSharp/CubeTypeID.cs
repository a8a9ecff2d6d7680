internal struct CubeTypeID
{
	public uint ID;

	public CubeTypeID(uint id)
	{
		ID = id;
	}
}
