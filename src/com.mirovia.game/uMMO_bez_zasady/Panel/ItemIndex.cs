using System.Collections.Generic;

// The items of each kind, by item entity id; adding and removing answer how many of that kind are then indexed.
internal sealed class ItemIndex
{
	private readonly Dictionary<ItemDescriptor, Dictionary<int, ItemNode>> _items = new Dictionary<ItemDescriptor, Dictionary<int, ItemNode>>();

	public int tzj(ItemDescriptor descriptor, int id, ItemNode node)
	{
		Dictionary<int, ItemNode> items;
		if (!_items.TryGetValue(descriptor, out items))
			_items[descriptor] = items = new Dictionary<int, ItemNode>();
		items[id] = node;
		return items.Count;
	}

	public int tzk(ItemDescriptor descriptor, int id)
	{
		Dictionary<int, ItemNode> items;
		if (!_items.TryGetValue(descriptor, out items))
			return 0;
		items.Remove(id);
		return items.Count;
	}
}
