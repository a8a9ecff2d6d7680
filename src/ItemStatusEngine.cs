/*
 * Tracks item nodes owned by the local player and reports descriptor activation changes. Add and
 * Remove keep each node in itemIndex and nodesById and subscribe OnItemDataChanged to the node's
 * active dispatcher. That handler looks the node up by ID, updates itemIndex and dispatches the
 * descriptor.
 */
using System;
using System.Collections.Generic;
using Svelto.ECS;
using Svelto.IoC;

internal sealed class ItemStatusEngine : IEngine, INodesEngine, INodeEngine<INode>
{
	private ItemSource itemSource;

	private ItemContext itemContext;

	private ItemIndex itemIndex = new ItemIndex();

	private Dictionary<int, ItemNode> nodesById = new Dictionary<int, ItemNode>();

	private ColliderSource services;

	public ItemStatusEngine(ItemSource source, ItemContext context)
	{
		itemSource = source;
		itemContext = context;
	}

	[Inject] internal ColliderSource Services { private get { return services; } set { services = value; } }

	public Type[] AcceptedNodes()
	{
		return new Type[] { typeof(ItemNode) };
	}

	public void Add(INode node)
	{
		ItemNode itemNode = node as ItemNode;
		if (itemNode.ownerComponent.IsLocalPlayer())
		{
			itemIndex.Add(itemNode.itemComponent.itemDescriptor, itemNode.ID, itemNode);
			// Dictionary.Add throws if the same ID is added twice.
			nodesById.Add(itemNode.ID, itemNode);
			itemNode.activeComponent.GetActiveDispatcher().NotifyOnDataChange(new Action<int, bool>(OnItemDataChanged));
		}
	}

	public void Remove(INode node)
	{
		ItemNode itemNode = node as ItemNode;
		if (itemNode.ownerComponent.IsLocalPlayer())
		{
			itemIndex.Remove(itemNode.itemComponent.itemDescriptor, itemNode.ID);
			nodesById.Remove(itemNode.ID);
			itemNode.activeComponent.GetActiveDispatcher().StopNotifyOnDataChange(new Action<int, bool>(OnItemDataChanged));
		}
	}

	private void OnItemDataChanged(int id, bool isActive)
	{
		// Throws KeyNotFoundException for an ID that was never registered through Add.
		ItemNode val = nodesById[id];
		if (val.ownerComponent.IsLocalPlayer())
		{
			ItemDescriptor descriptor = val.itemComponent.itemDescriptor;
			if (isActive)
			{
				// An Add result of exactly 1 dispatches on itemContext and a Remove result of
				// exactly 0 dispatches on itemSource; any other result updates the index without
				// dispatching.
				if (itemIndex.Add(descriptor, id, val) == 1)
				{
					itemContext.Dispatch(ref descriptor);
				}
			}
			else if (itemIndex.Remove(descriptor, id) == 0)
			{
				itemSource.Dispatch(ref descriptor);
			}
		}
	}
}
