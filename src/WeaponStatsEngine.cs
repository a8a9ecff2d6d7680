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
		WeaponStatsData data = xzf[EntityDescriptorFactory.ajeu(vehicleNode.itemComponent.itemDescriptor)];
		ApplyStats(vehicleNode, data);
	}

	public void Remove(Svelto.ECS.INode node)
	{
	}

	private void ApplyStats(VehicleNode2 vehicleNode, WeaponStatsData data)
	{
		vehicleNode.countdownComponent.__nca3df625ef937da640eefc43(data.countdownTime);
		vehicleNode.stunTimeComponent.__n56bf5bbc8733c3bfd3cf4e85(data.stunTime);
		vehicleNode.stunRadiusComponent.__nf0781f8d2ffebea37e957b8f(data.stunRadius);
	}
}
