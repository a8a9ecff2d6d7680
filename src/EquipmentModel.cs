using System;

// The player's equipment: reloading it tells the Reloaded listeners.
internal sealed class EquipmentModel
{
	public event Action Reloaded;

	public void Reload()
	{
		// Raising an event with no subscribers would throw NullReferenceException, so it is
		// checked first.
		if (Reloaded != null)
			Reloaded();
	}
}
