using System.Collections.Generic;
using Svelto.DataStructures;

internal sealed class PositionedItemList
{
	public PositionedItemList()
	{
		this.trackedMessageParts = new FasterList<PlacedItem>();
		this.trackedMessagePartsKeyMap = new Dictionary<Byte3, PlacedItem>();
	}

	public int GetCount()
	{
		return this.trackedMessageParts.Count;
	}

	public FasterReadOnlyList<PlacedItem> GetReadOnlyItems()
	{
		return this.trackedMessageParts.AsReadOnly();
	}

	public PlacedItem this[int index]
	{
		get
		{
			return this.trackedMessageParts[index];
		}
	}

	public PlacedItem this[Byte3 groupKey]
	{
		get
		{
			return this.trackedMessagePartsKeyMap[groupKey];
		}
	}

	public bool TryAdd(PlacedItem group)
	{
		if (this.trackedMessagePartsKeyMap.ContainsKey(group.groupKey))
		{
			return false;
		}
		this.trackedMessageParts.Add(group);
		this.trackedMessagePartsKeyMap.Add(group.groupKey, group);
		return true;
	}

	public void RemoveItem(PlacedItem group)
	{
		this.trackedMessageParts.Remove(group);
		this.trackedMessagePartsKeyMap.Remove(group.groupKey);
	}

	public void RemoveItemAt(int index)
	{
		this.trackedMessagePartsKeyMap.Remove(this.trackedMessageParts[index].groupKey);
		this.trackedMessageParts.RemoveAt(index);
	}

	public bool ContainsPosition(Byte3 key)
	{
		return this.trackedMessagePartsKeyMap.ContainsKey(key);
	}

	private FasterList<PlacedItem> trackedMessageParts;

	private Dictionary<Byte3, PlacedItem> trackedMessagePartsKeyMap;
}
