/*
 * Entity node that bundles health, physics, inventory, rigidbody and network components under one
 * entity ID.
 */
using Svelto.ECS;

internal sealed class EntityNode : NodeWithID
{
	public IHealthStatus Physics;

	public PhysicsComponent Render;

	public InventoryRef Input;

	public IRigidbodyHolder Audio;

	public NetworkComponent Network;

	public EntityNode()
	{
	}
}
