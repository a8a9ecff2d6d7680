// What the server knows of one player in the coming battle.
internal sealed class PlayerDataDependency
{
	public readonly string PlayerName;
	public readonly string DisplayName;
	public readonly byte[] MachineData;
	public readonly int Id;
	public readonly uint Flags;
	public readonly bool IsEnabled;
	public readonly string Label;
	public readonly int Level;
	public readonly int[] Values;
	public readonly byte[] ExtraData;

	/// <summary>
	/// Stores every argument as given, without null checks or copies; readonly fixes only which
	/// array MachineData, Values and ExtraData point to, so later writes into the caller's arrays
	/// show here.
	/// </summary>
	public PlayerDataDependency(string playerName, string displayName, byte[] machineData, int id, uint flags, bool isEnabled, string label, int level, int[] values, byte[] extraData)
	{
		PlayerName = playerName;
		DisplayName = displayName;
		MachineData = machineData;
		Id = id;
		Flags = flags;
		IsEnabled = isEnabled;
		Label = label;
		Level = level;
		Values = values;
		ExtraData = extraData;
	}
}
