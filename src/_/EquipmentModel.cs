using System;

// The player's equipment: lfr reloads it, telling the lfh listeners.
internal sealed class EquipmentModel
{
	public event Action lfh;

	public void lfr()
	{
		if (lfh != null)
			lfh();
	}
}
