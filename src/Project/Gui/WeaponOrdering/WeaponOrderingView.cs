using System;
using System.Collections.Generic;

// The garage's weapon order bar: a button per weapon item, which the player drags into a new order or clicks to select.
internal sealed class WeaponOrderingView
{
	public readonly List<WeaponReorderButton> buttons = new List<WeaponReorderButton>();
	/// <summary>
	/// The listeners start as empty delegates, so they can be raised without a null check, even
	/// after every added listener is removed.
	/// </summary>
	private Action<WeaponReorderButton[]> _onOrderChanged = delegate { };
	private Action<int> _onItemSelected = delegate { };

	public void AddOrderChangedListener(Action<WeaponReorderButton[]> listener)
	{
		_onOrderChanged += listener;
	}

	public void RemoveOrderChangedListener(Action<WeaponReorderButton[]> listener)
	{
		_onOrderChanged -= listener;
	}

	public void AddItemSelectedListener(Action<int> listener)
	{
		_onItemSelected += listener;
	}

	public void RemoveItemSelectedListener(Action<int> listener)
	{
		_onItemSelected -= listener;
	}

	// A weapon joins the bar after the others.
	public void AddButton(int itemKey)
	{
		buttons.Add(new WeaponReorderButton(itemKey));
	}

	// The first weapon of an empty bar.
	public void AddFirstButton(int itemKey)
	{
		buttons.Clear();
		AddButton(itemKey);
	}

	// A weapon of the loaded order takes its place in the bar, before the weapons that come later in that order; once.
	public void InsertButtonInOrder(int itemKey, WeaponOrder order)
	{
		if (buttons.Exists(b => b.itemDescriptorKey == itemKey))
			return;
		// Example: with order [5, 9, 2] and buttons 5 and 2, key 9 goes before 2. A key missing
		// from the order has IndexOf −1, so it goes before the first ordered button.
		int at = buttons.FindIndex(b => order._order.IndexOf(b.itemDescriptorKey) > order._order.IndexOf(itemKey));
		// When no later button exists, the key goes at the end.
		buttons.Insert(at < 0 ? buttons.Count : at, new WeaponReorderButton(itemKey));
	}

	// GUI: the player dropped a button in another place.
	public void MoveButton(int from, int to)
	{
		WeaponReorderButton button = buttons[from];
		// After this removal, to indexes the shortened list.
		buttons.RemoveAt(from);
		buttons.Insert(to, button);
		// Listeners get a copied array; changing that array leaves the bar's list as it is.
		_onOrderChanged(buttons.ToArray());
	}

	// GUI: the player clicked a button.
	public void ClickButton(int index)
	{
		_onItemSelected(buttons[index].itemDescriptorKey);
	}
}
