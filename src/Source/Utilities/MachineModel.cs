/// <summary>
/// Holds no state, so both constructors leave an empty model.
/// </summary>
internal sealed class MachineModel
{
	public MachineModel()
	{
	}

	// A model holds no data of its own here, so its copy has nothing to take over.
	public MachineModel(MachineModel model)
	{
	}
}
