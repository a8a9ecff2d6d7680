/// <summary>
/// Applies per-item weapon stats to each vehicle node as it is added. The node's item descriptor
/// gives an item ID, that ID selects an entry from WeaponStats, and its countdown, stun time and
/// stun radius are set on the node's components. Removal does nothing.
/// </summary>
internal sealed class WeaponStatsEngine : BaseEngine, Svelto.ECS.IEngine, Svelto.ECS.INodesEngine, Svelto.ECS.INodeEngine<Svelto.ECS.INode>
{
	public System.Type[] AcceptedNodes()
	{
		return new System.Type[1]
		{
			typeof(VehicleNode2)
		};
	}

	public void Add(Svelto.ECS.INode node)
	{
		VehicleNode2 vehicleNode = node as VehicleNode2;
		WeaponStatsData data = WeaponStats[EntityDescriptorFactory.GetItemId(vehicleNode.itemComponent.itemDescriptor)];
		ApplyStats(vehicleNode, data);
	}

	public void Remove(Svelto.ECS.INode node)
	{
	}

	private void ApplyStats(VehicleNode2 vehicleNode, WeaponStatsData data)
	{
		vehicleNode.countdownComponent.SetCountdownTime(data.countdownTime);
		vehicleNode.stunTimeComponent.SetStunTime(data.stunTime);
		vehicleNode.stunRadiusComponent.SetStunRadius(data.stunRadius);
	}
}
