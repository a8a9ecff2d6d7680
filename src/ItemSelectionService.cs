using System;

// The item each player has selected: selecting one tells the listeners the player (or slot) and the item.
internal sealed class ItemSelectionService
{
	/// <summary>
	/// Starts with an empty delegate so SelectItem needs no null check when no listener is added.
	/// </summary>
	private Action<int, ItemDescriptor> _onItemSelected = delegate { };

	public void AddSelectionListener(Action<int, ItemDescriptor> listener)
	{
		_onItemSelected += listener;
	}

	public void RemoveSelectionListener(Action<int, ItemDescriptor> listener)
	{
		_onItemSelected -= listener;
	}

	public void SelectItem(int id, ItemDescriptor item)
	{
		_onItemSelected(id, item);
	}
}
