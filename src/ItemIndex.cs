using System.Collections.Generic;

// The items of each kind, by item entity id; indexing one and taking one out answer how many of that kind are then active.
internal sealed class ItemIndex
{
	private readonly Dictionary<ItemDescriptor, Dictionary<int, ItemNode>> _items = new Dictionary<ItemDescriptor, Dictionary<int, ItemNode>>();

	public int Add(ItemDescriptor descriptor, int id, ItemNode node)
	{
		Dictionary<int, ItemNode> items;
		// The kind's table is created on first use; adding the same id again replaces its node.
		if (!_items.TryGetValue(descriptor, out items))
			_items[descriptor] = items = new Dictionary<int, ItemNode>();
		items[id] = node;
		return ActiveCount(items);
	}

	public int Remove(ItemDescriptor descriptor, int id)
	{
		Dictionary<int, ItemNode> items;
		// An unknown kind reports no active items; emptied tables are kept.
		if (!_items.TryGetValue(descriptor, out items))
			return 0;
		items.Remove(id);
		return ActiveCount(items);
	}

	private static int ActiveCount(Dictionary<int, ItemNode> items)
	{
		int active = 0;
		foreach (ItemNode item in items.Values)
			if (item.activeComponent.GetActiveDispatcher().value)
				active++;
		return active;
	}
}
