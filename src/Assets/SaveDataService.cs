// The player's data on its way to the server: saving is set while a save is under way.
internal sealed class SaveDataService
{
	internal bool saving;

	/// <summary>
	/// Nothing here sets the flag; it is set through the internal field.
	/// </summary>
	public bool IsSaving()
	{
		return saving;
	}
}
