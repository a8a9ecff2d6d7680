/*
 * Keeps placed items in an insertion-ordered list and also indexed by groupKey. Both structures
 * must change together, so additions go only through TryAdd, which rejects a second item with the
 * same key.
 */
using System.Collections.Generic;
using Svelto.DataStructures;

internal sealed class PositionedItemList
{
	public PositionedItemList()
	{
		this.items = new FasterList<PlacedItem>();
		this.itemsByKey = new Dictionary<Byte3, PlacedItem>();
	}

	public int GetCount()
	{
		return this.items.Count;
	}

	public FasterReadOnlyList<PlacedItem> GetReadOnlyItems()
	{
		return this.items.AsReadOnly();
	}

	public PlacedItem this[int index]
	{
		get
		{
			return this.items[index];
		}
	}

	/// <summary>
	/// Throws KeyNotFoundException for a key that was never added.
	/// </summary>
	public PlacedItem this[Byte3 groupKey]
	{
		get
		{
			return this.itemsByKey[groupKey];
		}
	}

	public bool TryAdd(PlacedItem group)
	{
		if (this.itemsByKey.ContainsKey(group.groupKey))
		{
			return false;
		}
		this.items.Add(group);
		this.itemsByKey.Add(group.groupKey, group);
		return true;
	}

	/// <summary>
	/// Removes by reference from the list and by key from the dictionary.
	/// </summary>
	public void RemoveItem(PlacedItem group)
	{
		this.items.Remove(group);
		this.itemsByKey.Remove(group.groupKey);
	}

	public void RemoveItemAt(int index)
	{
		// Reads the key before RemoveAt, while the index still points at the item.
		this.itemsByKey.Remove(this.items[index].groupKey);
		this.items.RemoveAt(index);
	}

	public bool ContainsPosition(Byte3 key)
	{
		return this.itemsByKey.ContainsKey(key);
	}

	private FasterList<PlacedItem> items;

	private Dictionary<Byte3, PlacedItem> itemsByKey;
}
