using System.Collections.Generic;

// A robot's weapon order: the item keys in the order of the weapon bar.
internal sealed class WeaponOrder
{
	public readonly List<int> _order;

	public WeaponOrder(IEnumerable<int> itemKeys)
	{
		_order = new List<int>(itemKeys);
	}

	public int Count()
	{
		return _order.Count;
	}

	public bool Contains(int itemKey)
	{
		return _order.Contains(itemKey);
	}

	public void Add(int itemKey)
	{
		// Keys stay unique: adding a key already present leaves the order as it is.
		if (!_order.Contains(itemKey))
			_order.Add(itemKey);
	}

	public void Remove(int itemKey)
	{
		// Removing an absent key does nothing.
		_order.Remove(itemKey);
	}

	public void Clear()
	{
		_order.Clear();
	}
}
