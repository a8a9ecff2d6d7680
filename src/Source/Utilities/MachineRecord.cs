/// <summary>
/// Pairs a new MachineModel built from the given model with the owner info, which is stored as
/// passed.
/// </summary>
internal sealed class MachineRecord
{
	public MachineModel Model;
	public OwnerInfo    Owner;

	public MachineRecord(MachineModel model, OwnerInfo owner)
	{
		Model = new MachineModel(model);
		Owner = owner;
	}
}
