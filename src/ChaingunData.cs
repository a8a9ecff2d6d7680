// Shared by a machine's chainguns: whose they are and the item they are.
internal sealed class ChaingunData
{
	public readonly int playerId;
	public readonly int teamId;
	public readonly int machineId;
	/// <summary>
	/// The three flags are kept as given; none of them is derived from the ids.
	/// </summary>
	public readonly bool isLocalPlayer;
	public readonly bool isAlly;
	public readonly bool isMainPlayer;
	public readonly ItemDescriptor itemDescriptor;

	/// <summary>
	/// Every field is readonly and set only here, so chainguns sharing one instance cannot change
	/// it.
	/// </summary>
	public ChaingunData(int playerId, int teamId, int machineId, bool isLocalPlayer, bool isAlly, bool isMainPlayer, ItemDescriptor itemDescriptor)
	{
		this.playerId = playerId;
		this.teamId = teamId;
		this.machineId = machineId;
		this.isLocalPlayer = isLocalPlayer;
		this.isAlly = isAlly;
		this.isMainPlayer = isMainPlayer;
		this.itemDescriptor = itemDescriptor;
	}
}
