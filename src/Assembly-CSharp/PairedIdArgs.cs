internal struct PairedIdArgs
{
	public uint firstId;
	public uint secondId;
}
