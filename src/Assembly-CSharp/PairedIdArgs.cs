/// <summary>
/// Two entity ids carried together: a health target and a shield target.
/// </summary>
internal struct PairedIdArgs
{
	public uint healthTargetId;
	public uint shieldTargetId;
}
