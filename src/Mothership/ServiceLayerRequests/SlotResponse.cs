// A garage slot as the server knows it, and the empty state the garage keeps for a new slot.
internal sealed class SlotResponse
{
	public uint SlotId;
	public string Name;
	public UniqueSlotIdentifier Identifier;
}

internal struct UniqueSlotIdentifier
{
	public readonly uint FirstPart;
	public readonly uint SecondPart;

	public UniqueSlotIdentifier(uint firstPart, uint secondPart)
	{
		FirstPart = firstPart;
		SecondPart = secondPart;
	}

	public override string ToString()
	{
		return FirstPart + "-" + SecondPart;
	}
}

internal sealed class SlotState
{
	public string Name;
	public MachineModel Model;
	public UniqueSlotIdentifier Identifier;
	public WeaponOrderList WeaponOrder;
	public Svelto.DataStructures.FasterList<MovementCategory> MovementCategories;
}

internal sealed class WeaponOrderList
{
	public readonly int[] Order;

	public WeaponOrderList(int[] order)
	{
		Order = order;
	}
}
