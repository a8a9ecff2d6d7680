/// <summary>
/// Holds a saved slot's identifier, its version and its hash, all fixed when the object is
/// constructed.
/// </summary>
internal sealed class SaveData
{
	public readonly UniqueSlotIdentifier SlotId;
	public readonly uint Version;
	public readonly uint Hash;

	public SaveData(UniqueSlotIdentifier slotId, uint version, uint hash)
	{
		SlotId = slotId;
		Version = version;
		Hash = hash;
	}
}
